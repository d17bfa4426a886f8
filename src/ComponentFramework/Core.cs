/*
 * Runs a game: Run calls Start, then calls Frame in a loop with the time since the last frame and
 * pumps window messages until Exit clears the running flag, and finally calls Stop. Start opens
 * the engine in the settings' form and creates one instance of each non-abstract Service type in
 * the core's assembly. It registers each service under its IService-derived interfaces, fills
 * [ServiceDependency] properties, and loads every [AutoLoad] component. Loaded components wait in
 * a pending list until the next Frame initialises them; Frame then updates and draws the active
 * ones sorted by Order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ComponentFramework.Modules;
using MTV3D65;

namespace ComponentFramework
{
    /// <summary>
    /// Starts the engine in the settings' window, creates the game's services and
    /// components, joins them, and runs them each frame until the game exits.
    /// </summary>
    internal abstract class Core : ICore
    {
        /// <summary>
        /// One instance may sit under several interface keys; a later service type with the same
        /// interface replaces the earlier one.
        /// </summary>
        private readonly Dictionary<Type, IService> services = new Dictionary<Type, IService>();
        private readonly List<Component> components = new List<Component>();
        /// <summary>
        /// Loaded but not yet initialised; Frame moves these into components.
        /// </summary>
        private readonly List<Component> pending = new List<Component>();
        private Form window;
        private bool running;

        public TVEngine Engine { get; private set; }
        public Settings Settings { get; private set; }
        protected TVInputEngine InputEngine { get; private set; }
        protected TVScene Scene { get; private set; }
        protected TVDeviceInfo DeviceInfo { get; private set; }

        public void Run(Settings settings)
        {
            Start(settings);

            var clock = Stopwatch.StartNew();
            var lastFrame = TimeSpan.Zero;
            while (running)
            {
                var now = clock.Elapsed;
                Frame(now - lastFrame);
                lastFrame = now;
                // Lets the form process its messages, so closing it raises FormClosed, which calls
                // Exit and ends this loop.
                Application.DoEvents();
            }

            Stop();
        }

        protected virtual void Initialize()
        {
        }

        internal void Start(Settings settings)
        {
            Settings = settings;
            window = settings.WindowedForm;
            window.ClientSize = new Size(settings.Width, settings.Height);
            window.FormClosed += (sender, e) => Exit();

            Engine = new TVEngine();
            Engine.SetVSync(settings.VSync);
            Engine.Init3DWindowed(settings.WindowedHandle);
            window.Show();

            InputEngine = new TVInputEngine();
            Scene = new TVScene();
            DeviceInfo = new TVDeviceInfo();
            Initialize();

            var types = GetType().Assembly.GetTypes().Where(type => !type.IsAbstract).ToList();
            foreach (var type in types.Where(typeof(Service).IsAssignableFrom))
            {
                var service = (Service)Activator.CreateInstance(type, this);
                foreach (var contract in type.GetInterfaces().Where(typeof(IService).IsAssignableFrom))
                {
                    if (contract != typeof(IService))
                        services[contract] = service;
                }
            }
            // Injection waits until every service exists, so services may depend on each other
            // whatever their creation order; Distinct injects a shared instance only once.
            foreach (var service in services.Values.Distinct())
                InjectDependencies(service);

            foreach (var type in types.Where(type => type.IsDefined(typeof(AutoLoadAttribute), false)))
                LoadComponent((Component)Activator.CreateInstance(type, this));

            running = true;
        }

        /// <summary>
        /// Initialises the components loaded since the last frame, updates every component
        /// in order, then draws the frame.
        /// </summary>
        internal void Frame(TimeSpan elapsedTime)
        {
            // Takes the head each time rather than iterating, so components loaded by another's
            // Initialize are initialised in this same frame; one unloaded during its own
            // Initialize is no longer pending and is not added.
            while (pending.Count > 0)
            {
                var component = pending[0];
                component.Initialize();
                if (pending.Remove(component))
                    components.Add(component);
            }

            // A snapshot sorted by Order, stable so ties keep load order; each pass skips
            // components unloaded earlier in this frame, and components loaded now wait in pending
            // until the next frame.
            var ordered = components.OrderBy(component => component.Order).ToList();
            foreach (var component in ordered.Where(components.Contains))
                component.Update(elapsedTime);

            Engine.Clear();
            foreach (var component in ordered.Where(components.Contains))
                component.PreDraw();
            foreach (var component in ordered.Where(components.Contains))
                component.Draw();
            foreach (var component in ordered.Where(components.Contains))
                component.PostDraw();
            Engine.RenderToScreen();
        }

        internal void Stop()
        {
            Engine.ReleaseAll();
            window.Dispose();
        }

        public void Exit()
        {
            running = false;
        }

        public void LoadComponent(Component component)
        {
            InjectDependencies(component);
            pending.Add(component);
        }

        public void UnloadComponent(Component component)
        {
            // A still-pending component is dropped without Dispose, since it was never
            // initialised; an unknown one is ignored.
            if (!pending.Remove(component) && components.Remove(component))
                component.Dispose();
        }

        public T CreateAndLoadComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), this);
            LoadComponent(component);
            return component;
        }

        private void InjectDependencies(object target)
        {
            // Public properties marked [ServiceDependency]; each property's type must exactly
            // match a registered interface, or InvalidOperationException is thrown.
            var dependencies = target.GetType().GetProperties()
                .Where(property => property.IsDefined(typeof(ServiceDependencyAttribute), true));
            foreach (var property in dependencies)
            {
                IService service;
                if (!services.TryGetValue(property.PropertyType, out service))
                {
                    throw new InvalidOperationException(string.Format(
                        "No service is registered for the dependency {0} of type {1}.",
                        property.Name, property.PropertyType));
                }
                property.SetValue(target, service, null);
            }
        }
    }
}

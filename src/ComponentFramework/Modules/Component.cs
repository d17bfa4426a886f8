/*
 * Base class for game parts: the core fills its [ServiceDependency] properties on loading and
 * calls Initialize once at the next frame. After that it calls Update, PreDraw, Draw and PostDraw
 * every frame in Order, and Dispose when the component is unloaded after initialising.
 */
using System;
using MTV3D65;

namespace ComponentFramework.Modules
{
    /// <summary>
    /// A part of the game that the core initialises, updates and draws each frame, in order.
    /// </summary>
    internal abstract class Component
    {
        /// <summary>
        /// Each component builds its own engine helper objects instead of sharing the core's.
        /// </summary>
        protected Component(ICore core)
        {
            Core = core;
            InputEngine = new TVInputEngine();
            Scene = new TVScene();
            TextureFactory = new TVTextureFactory();
            Screen2DImmediate = new TVScreen2DImmediate();
            Globals = new TVGlobals();
            CameraFactory = new TVCameraFactory();
        }

        protected ICore Core { get; private set; }
        protected TVInputEngine InputEngine { get; private set; }
        protected TVScene Scene { get; private set; }
        protected TVTextureFactory TextureFactory { get; private set; }
        protected TVScreen2DImmediate Screen2DImmediate { get; private set; }
        protected TVGlobals Globals { get; private set; }
        protected TVCameraFactory CameraFactory { get; private set; }

        /// <summary>
        /// Components with a lower order are updated and drawn first.
        /// </summary>
        public virtual int Order
        {
            // Ties keep the order in which components were loaded.
            get { return 0; }
        }

        public virtual void Initialize()
        {
        }

        public virtual void Update(TimeSpan elapsedTime)
        {
        }

        public virtual void PreDraw()
        {
        }

        public virtual void Draw()
        {
        }

        public virtual void PostDraw()
        {
        }

        internal void Dispose()
        {
            DisposeInternal();
        }

        /// <summary>
        /// Override point for clean-up; reached only through Dispose, which the core calls when
        /// unloading an initialised component.
        /// </summary>
        protected virtual void DisposeInternal()
        {
        }
    }
}

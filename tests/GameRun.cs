/*
 * Drives the game for the tests. GameRun builds the window and the core, starts the core with
 * small windowed settings, and loads a Probe so that the services injected into it can be read and
 * changed. It then advances the game one fixed frame at a time. Keys and mouse reach the game
 * through the window's protected OnKeyDown, OnKeyUp, OnMouseDown and OnMouseUp, invoked by
 * reflection. The random source and the working directory are process-wide, so tests run one at a
 * time, as the assembly attribute asks.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Forms;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TroubleInEuclidea.Tests
{
    /// <summary>
    /// The game started in its window as Program starts it, then run frame by frame, with
    /// the keys and the mouse given through the window's own input events.
    /// </summary>
    internal sealed class GameRun : IDisposable
    {
        /// <summary>
        /// Integer division gives 166,666 ticks, just under 1/60 s, so Run(1) needs 61 frames: 60
        /// frames reach only 9,999,960 ticks, 40 short of a second.
        /// </summary>
        public static readonly TimeSpan FrameTime = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);

        public GameRun()
        {
            // Relative paths such as the Content folder and HiScore.xml then resolve next to the
            // test binaries, whatever directory the runner starts in.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // Seeding RandomHelper.Random with 7 makes each run draw the same spawns and choices.
            typeof(RandomHelper).GetProperty("Random").SetValue(null, new Random(7));

            Window = new Window();
            Core = new TroubleInEuclidea();
            Core.Start(NewSettings(Window));
            // The probe is loaded only after Start, and its ServiceDependency properties are
            // filled when it is loaded, so tests can use State's services as soon as the
            // constructor returns.
            State = new Probe(Core);
            Core.LoadComponent(State);
        }

        public TroubleInEuclidea Core { get; private set; }
        public Window Window { get; private set; }
        public Probe State { get; private set; }

        public static Settings NewSettings(Window window)
        {
            // Reading Handle creates the window's native handle for the core to draw into;
            // StartTests expects a 320 by 240 client area from these values.
            return new Settings { Width = 320, Height = 240, WindowedHandle = window.Handle };
        }

        public static void Raise(Control control, string handler, EventArgs args)
        {
            // OnKeyDown and the like are protected on Control, so they are looked up as non-public
            // instance methods; an exception thrown in a handler comes out wrapped in
            // TargetInvocationException.
            typeof(Control).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(control, new object[] { args });
        }

        public void Step()
        {
            Core.Frame(FrameTime);
            // Pumps the Windows message queue so that window messages are handled between frames.
            Application.DoEvents();
        }

        public void Run(double seconds)
        {
            for (var time = TimeSpan.Zero; time.TotalSeconds < seconds; time += FrameTime)
                Step();
        }

        public void Hold(Keys key)
        {
            Raise(Window, "OnKeyDown", new KeyEventArgs(key));
        }

        public void Release(Keys key)
        {
            Raise(Window, "OnKeyUp", new KeyEventArgs(key));
        }

        public void Press(Keys key)
        {
            // The key is down for exactly one frame, so the game sees a single press.
            Hold(key);
            Step();
            Release(key);
        }

        /// <summary>Fires one bullet from the ready ship.</summary>
        public void FireOnce()
        {
            // A left click at the window's corner, held through one frame.
            Raise(Window, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Step();
            Raise(Window, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>Space on the title screen, then the second that the ship flashes.</summary>
        public void StartGame()
        {
            // Press takes one frame and Run(1.1) another 67, which is a little past 1.1 s.
            Press(Keys.Space);
            Run(1.1);
        }

        /// <summary>An enemy as a wave adds it.</summary>
        public T Add<T>(float x, float y) where T : Enemy
        {
            // The enemy is also added to EnemiesState.Enemies, because that list is the one
            // CollisionManager searches.
            var enemy = Core.CreateAndLoadComponent<T>();
            enemy.Position = new TV_2DVECTOR(x, y);
            State.EnemiesState.Enemies.Add(enemy);
            return enemy;
        }

        public void Dispose()
        {
            Core.Stop();
        }
    }

    /// <summary>A component that is handed the game's services, for the tests to look at.</summary>
    internal class Probe : Component
    {
        public Probe(ICore core)
            : base(core)
        {
        }

        /// <summary>
        /// Unlike the game's components, these getters are public, so tests can read and replace
        /// the shared services.
        /// </summary>
        [ServiceDependency]
        public IPlayerState PlayerState { get; set; }

        [ServiceDependency]
        public IGameState GameState { get; set; }

        [ServiceDependency]
        public IEnemiesState EnemiesState { get; set; }

        [ServiceDependency]
        public ILevelState LevelState { get; set; }

        [ServiceDependency]
        public ICollisionManager CollisionManager { get; set; }

        [ServiceDependency]
        public ISoundManager SoundManager { get; set; }
    }
}

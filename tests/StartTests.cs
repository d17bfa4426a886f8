/*
 * Checks the core's life cycle together with the game's title screen, hi score and ways to quit.
 * The core's private components list is read by reflection to see what was loaded. A Recorder
 * component counts its own lifecycle calls, showing what the core calls within a frame and when it
 * disposes. The hi score tests end real games and read HiScore.xml back with XmlSerializer,
 * deleting the file before and after so that no score leaks between tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Components.Waves;
using TroubleInEuclidea.Forms;
using TroubleInEuclidea.Structure;
using Xunit;

namespace TroubleInEuclidea.Tests
{
    public class StartTests
    {
        [Fact]
        public void TheStartJoinsServicesAndAutoLoadedComponentsAndInitialisesLoadedComponentsBeforeTheirUpdate()
        {
            using (var game = new GameRun())
            {
                // Start is expected to show the window with the 320 by 240 client area that
                // GameRun's settings ask for, with the services already in place.
                Assert.True(game.Window.Visible);
                Assert.Equal(new System.Drawing.Size(320, 240), game.Window.ClientSize);
                Assert.NotNull(game.State.CollisionManager);
                game.Step();

                // Core keeps its components in a private List<Component> field named components,
                // and the test takes their types from it.
                var loaded = ((List<Component>)typeof(Core).GetField("components",
                    System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(game.Core)).Select(component => component.GetType());
                // Every class in Core's assembly that declares AutoLoad itself, since IsDefined is
                // called with inherit false; at least one is required.
                var autoLoaded = typeof(Core).Assembly.GetTypes()
                    .Where(type => type.IsDefined(typeof(AutoLoadAttribute), false)).ToList();
                Assert.NotEmpty(autoLoaded);
                // Assert.Subset checks that the second set lies within the first, so each
                // auto-loaded type must have a loaded instance, while other loaded types are
                // allowed.
                Assert.Subset(new HashSet<Type>(loaded), new HashSet<Type>(autoLoaded));

                // As ExplodingShip does: what is set after loading is seen by the wave's Initialize.
                var wave = game.Core.CreateAndLoadComponent<ClusterWave<SquareEnemy>>();
                wave.Count = 4;
                wave.Center = new TV_2DVECTOR(2, 1);
                game.Step();

                var squares = game.State.EnemiesState.Enemies.OfType<SquareEnemy>().ToList();
                Assert.Equal(4, squares.Count);
                // Each square's offset from (2, 1) must pass Vector2.IsInside with the extent
                // (2.1, 2.1).
                Assert.All(squares, square => Assert.True(Vector2.IsInside(
                    square.Position - new TV_2DVECTOR(2, 1), new TV_2DVECTOR(2.1f, 2.1f))));
            }
        }

        [Fact]
        public void ADependencyWithNoServiceIsAnErrorNamingItsPropertyAndType()
        {
            using (var game = new GameRun())
            {
                // No service implements IMissingService, so loading the component is expected to
                // throw with a message naming both the property and the interface.
                var error = Assert.Throws<InvalidOperationException>(
                    () => game.Core.LoadComponent(new NeedsMissingService(game.Core)));
                Assert.Contains("Missing", error.Message);
                Assert.Contains(typeof(IMissingService).FullName, error.Message);
            }
        }

        [Fact]
        public void AnUnloadedComponentGetsNothingMoreAndIsDisposedOnceUnlessNeverInitialised()
        {
            using (var game = new GameRun())
            {
                // With orders -2 and -1, the expected counts need first to update before second,
                // so a lower Order is expected to come earlier.
                var first = new Recorder(game.Core, -2);
                var second = new Recorder(game.Core, -1);
                // During its Update, first unloads second in the middle of the frame.
                first.Updating = () => game.Core.UnloadComponent(second);
                game.Core.LoadComponent(first);
                game.Core.LoadComponent(second);
                game.Step();

                // first gets Initialize, Update and Draw once each and is not disposed; second was
                // initialised in the same frame but gets no Update or Draw after the unload, and
                // is disposed once.
                Assert.Equal(new[] { 1, 1, 1, 0 }, first.Calls);
                Assert.Equal(new[] { 1, 0, 0, 1 }, second.Calls);

                // Unloading second a second time must not dispose it again.
                game.Core.UnloadComponent(second);
                // unborn is loaded and unloaded before any frame, so it is never initialised and
                // must get no call at all, not even DisposeInternal.
                var unborn = new Recorder(game.Core, 0);
                game.Core.LoadComponent(unborn);
                game.Core.UnloadComponent(unborn);
                game.Step();

                Assert.Equal(new[] { 1, 0, 0, 1 }, second.Calls);
                Assert.Equal(new[] { 0, 0, 0, 0 }, unborn.Calls);
            }
        }

        [Fact]
        public void SpaceOnTheTitleStartsANewGameAtNoobWithAFlashingShip()
        {
            using (var game = new GameRun())
            {
                // A score and a rank left over from play, which Space must reset.
                game.State.PlayerState.Score = 300;
                game.State.GameState.Difficulty = DifficultyLevel.Skilled;
                game.Press(Keys.Space);

                // A new game has 4 lives, a score of 0 and the Noob rank; the ship is alive but
                // not ready at once, and becomes ready after 1.1 s of flashing.
                Assert.Equal(4, game.State.PlayerState.Lives);
                Assert.Equal(0, game.State.PlayerState.Score);
                Assert.Equal(DifficultyLevel.Noob, game.State.GameState.Difficulty);
                Assert.True(game.State.PlayerState.Alive);
                Assert.False(game.State.PlayerState.Ready);

                game.Run(1.1);
                Assert.True(game.State.PlayerState.Ready);
            }
        }

        [Fact]
        public void AHiScoreIsWrittenAtGameOverAndReadBackAtTheNextStart()
        {
            // A hi score left by an earlier run would spoil the comparison.
            File.Delete("HiScore.xml");
            try
            {
                EndAGameWith(500);
                Assert.Equal(500, ReadHiScore());
                // A lower score must not replace the stored 500.
                EndAGameWith(100);
                Assert.Equal(500, ReadHiScore());
            }
            finally
            {
                File.Delete("HiScore.xml");
            }
        }

        [Fact]
        public void EscapeEndsTheRunAndSoDoesClosingTheWindow()
        {
            // The two ways to end a run: Escape through the window's key handler, and closing the
            // window.
            var ends = new Action<Window>[]
            {
                window => GameRun.Raise(window, "OnKeyDown", new KeyEventArgs(Keys.Escape)),
                window => window.Close()
            };
            foreach (var end in ends)
            {
                // A new window is made each time, since an ended run leaves its window disposed.
                var window = new Window();
                // Run blocks until the game ends, so the ending is scheduled on a Windows Forms
                // timer, which ticks only while this thread's messages are pumped, about 300 ms
                // in.
                var timer = new Timer { Interval = 300 };
                timer.Tick += (sender, e) =>
                {
                    // Stopping the timer first makes the ending run only once.
                    timer.Stop();
                    end(window);
                };
                timer.Start();

                new TroubleInEuclidea().Run(GameRun.NewSettings(window));
                Assert.True(window.IsDisposed);
            }
        }

        private static void EndAGameWith(int score)
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                // One life and an enemy at the ship's position, so the next frame ends the game
                // with the given score.
                game.State.PlayerState.Lives = 1;
                game.State.PlayerState.Score = score;
                game.Add<ParallelogramEnemy>(0, 0);
                game.Step();
                Assert.Equal(0, game.State.PlayerState.Lives);
                game.Step();

                // Back on the title, Space starts again at Noob
                game.Run(3.1);
                // After 3.1 s more the title is back, and Space must start a fresh game at Noob
                // with 4 lives.
                game.Press(Keys.Space);
                Assert.Equal(4, game.State.PlayerState.Lives);
                Assert.Equal(DifficultyLevel.Noob, game.State.GameState.Difficulty);
            }
        }

        private static int ReadHiScore()
        {
            // HiScore.xml holds a HiScore in XmlSerializer form, and its Score is the best score
            // kept so far.
            using (var reader = new StreamReader("HiScore.xml"))
                return ((HiScore)new XmlSerializer(typeof(HiScore)).Deserialize(reader)).Score;
        }

        /// <summary>
        /// No service is registered for this interface.
        /// </summary>
        internal interface IMissingService : IService
        {
        }

        private class NeedsMissingService : Component
        {
            public NeedsMissingService(ICore core)
                : base(core)
            {
            }

            [ServiceDependency]
            public IMissingService Missing { get; set; }
        }

        /// <summary>Counts its Initialize, Update, Draw and DisposeInternal calls.</summary>
        private class Recorder : Component
        {
            /// <summary>
            /// Returned by Order; the core is expected to run lower values first.
            /// </summary>
            private readonly int order;

            public Recorder(ICore core, int order)
                : base(core)
            {
                this.order = order;
            }

            /// <summary>
            /// Indexes 0 to 3 count Initialize, Update, Draw and DisposeInternal, in that order.
            /// </summary>
            public int[] Calls = new int[4];
            /// <summary>
            /// Called from each Update when it is set, so that a test can act in the middle of a
            /// frame.
            /// </summary>
            public Action Updating;

            public override int Order
            {
                get { return order; }
            }

            public override void Initialize()
            {
                Calls[0]++;
            }

            public override void Update(TimeSpan elapsedTime)
            {
                Calls[1]++;
                if (Updating != null)
                    Updating();
            }

            public override void Draw()
            {
                Calls[2]++;
            }

            protected override void DisposeInternal()
            {
                Calls[3]++;
            }
        }
    }
}

/*
 * xUnit tests that drive a GameRun harness and check how waves spawn enemies, how the difficulty
 * rank moves and how an octogon splits. Each test builds its own game in a using block, so it is
 * disposed at the end of the test. The harness advances time by single frames with Step or by
 * seconds with Run, and tests can inject input or enemies. Wave shapes are tested through Place,
 * which loads one wave component into a fresh core, runs one step and reads back where the enemies
 * stand.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Components.Waves;
using TroubleInEuclidea.Structure;
using Xunit;

namespace TroubleInEuclidea.Tests
{
    public class WaveTests
    {
        [Fact]
        public void ANoobGameGetsARandomWaveOfParallelogramsInsideTheLevel()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                Assert.Empty(game.State.EnemiesState.Enemies);
                // Nothing spawns right at start, but by 1.5 seconds a Noob-rank game has enemies.
                // Every one must be a parallelogram with a 1.0 movement delay and lie within half
                // the level size, the level's extent around the origin.
                game.Run(1.5);

                var enemies = game.State.EnemiesState.Enemies;
                Assert.NotEmpty(enemies);
                Assert.All(enemies, enemy =>
                {
                    Assert.IsType<ParallelogramEnemy>(enemy);
                    Assert.Equal(1.0f, enemy.MovementDelay);
                    Assert.True(Vector2.IsInside(enemy.Position, game.State.LevelState.Size / 2));
                });
            }
        }

        [Fact]
        public void AHigherRankSendsOnlyTheEnemiesItOffers()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                // The rank is set after StartGame. Over 600 frames, every enemy type seen must be
                // one of the two the Amateur rank offers.
                game.State.GameState.Difficulty = DifficultyLevel.Amateur;
                var seen = new HashSet<Type>();
                for (var frame = 0; frame < 600; frame++)
                {
                    game.Step();
                    seen.UnionWith(game.State.EnemiesState.Enemies.Select(enemy => enemy.GetType()));
                }

                Assert.NotEmpty(seen);
                Assert.Subset(new HashSet<Type> { typeof(ParallelogramEnemy), typeof(TriangleEnemy) }, seen);
            }
        }

        [Fact]
        public void TheRankRisesAfterItsDurationButNotWhilePausedOrDead()
        {
            using (var game = new GameRun())
            {
                var state = game.State.GameState;
                game.StartGame();
                // Starting the timer at 14.9 seconds means the 0.2-second run carries it past the
                // Noob duration, so the rank must reach Amateur within that window.
                state.DifficultyTimer = TimeSpan.FromSeconds(14.9);
                game.Run(0.2);
                Assert.Equal(DifficultyLevel.Amateur, state.Difficulty);

                // Return pauses the game here. A 19.9-second timer plus 0.5 seconds would pass the
                // next rank's duration if time counted, so Amateur must hold while paused. The
                // second press resumes.
                game.Press(Keys.Return);
                state.DifficultyTimer = TimeSpan.FromSeconds(19.9);
                game.Run(0.5);
                Assert.Equal(DifficultyLevel.Amateur, state.Difficulty);
                game.Press(Keys.Return);

                // An enemy placed on the player's own position kills the player on the next step.
                game.Add<ParallelogramEnemy>(game.State.PlayerState.Position.x, game.State.PlayerState.Position.y);
                game.Step();
                Assert.False(game.State.PlayerState.Alive);
                state.DifficultyTimer = TimeSpan.FromSeconds(14.9);
                game.Run(1);
                // After the death the rank reads Noob, and a full second later the timer still
                // reads 14.9, so the timer does not advance while the player is dead.
                Assert.Equal(DifficultyLevel.Noob, state.Difficulty);
                Assert.Equal(TimeSpan.FromSeconds(14.9), state.DifficultyTimer);
            }
        }

        [Fact]
        public void AShotOctogonSplitsIntoFourSquaresWhereItDied()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                var octogon = game.Add<OctogonEnemy>(3, 0);
                game.FireOnce();
                // The loop steps until the shot octogon leaves the enemy list. The extra step
                // gives the split squares a frame to appear before they are counted.
                while (game.State.EnemiesState.Enemies.Contains(octogon))
                    game.Step();
                game.Step();

                // The score starts at zero, so it must equal the points of this one kill.
                Assert.Equal(octogon.Points, game.State.PlayerState.Score);
                var squares = game.State.EnemiesState.Enemies.OfType<SquareEnemy>().ToList();
                Assert.Equal(4, squares.Count);
                // Each square must sit within 2.1 units of the octogon's last position on both
                // axes.
                Assert.All(squares, square => Assert.True(
                    Vector2.IsInside(square.Position - octogon.Position, new TV_2DVECTOR(2.1f, 2.1f))));
            }
        }

        [Fact]
        public void ALinearWaveLinesUpAlongItsSide()
        {
            // The level edges are at x = ±9 and y = ±5. An upward line of 5 must share y = 5 and
            // use 5 distinct x values within -9..9.
            var positions = Place(core => new LinearWave<ParallelogramEnemy>(core) { Direction = Direction.Up, Count = 5 });

            Assert.Equal(5, positions.Count);
            Assert.All(positions, position => Assert.Equal(5, position.y));
            Assert.Equal(5, positions.Select(position => position.x).Distinct().Count());
            Assert.All(positions, position => Assert.InRange(position.x, -9, 9));
        }

        [Fact]
        public void ABurstWaveSendsItsEnemiesOneByOneFromItsCornerUntilItsCount()
        {
            using (var game = new GameRun())
            {
                game.Core.LoadComponent(new BurstWave<ParallelogramEnemy>(game.Core)
                {
                    Horizontal = Direction.Left, Vertical = Direction.Up, Count = 3
                });
                // The first step releases one enemy at the Left/Up corner, (-9, 5).
                game.Step();
                var enemies = game.State.EnemiesState.Enemies;
                Assert.Equal(new TV_2DVECTOR(-9, 5), Assert.Single(enemies).Position);

                // By 0.45 seconds a second enemy is out, and by 0.85 seconds a third. After
                // another second the count stays at 3, because the wave stops at Count.
                game.Run(0.45);
                Assert.Equal(2, enemies.Count);
                game.Run(0.4);
                Assert.Equal(3, enemies.Count);
                game.Run(1);
                Assert.Equal(3, enemies.Count);
            }
        }

        [Fact]
        public void ASynchronousBurstWaveStartsAtTheFourCorners()
        {
            // Count is 8, but the first step places only 4 enemies, one on each corner.
            var positions = Place(core => new SynchronousBurstWave<ParallelogramEnemy>(core) { Count = 8 });

            Assert.Equal(4, positions.Count);
            // Ordinal order puts '-' before digits, so "-9 -5" sorts before "-9 5" and both come
            // before the "9" corners.
            Assert.Equal(
                new[] { "-9 -5", "-9 5", "9 -5", "9 5" },
                positions.Select(position => position.x + " " + position.y).OrderBy(corner => corner, StringComparer.Ordinal));
        }

        [Fact]
        public void ASquareWaveLinesUpAlongTheFourSides()
        {
            var positions = Place(core => new SquareWave<ParallelogramEnemy>(core) { Count = 8 });

            Assert.Equal(8, positions.Count);
            // All 8 enemies lie on an edge, and each of the four sides gets at least one.
            Assert.All(positions, position => Assert.True(Math.Abs(position.x) == 9 || Math.Abs(position.y) == 5));
            Assert.Contains(positions, position => position.x == -9);
            Assert.Contains(positions, position => position.x == 9);
            Assert.Contains(positions, position => position.y == -5);
            Assert.Contains(positions, position => position.y == 5);
        }

        /// <summary>The positions of the enemies that the wave places, loaded into a new game.</summary>
        private static List<TV_2DVECTOR> Place(Func<ICore, Component> wave)
        {
            using (var game = new GameRun())
            {
                game.Core.LoadComponent(wave(game.Core));
                game.Step();
                // ToList copies the positions before the game is disposed, so the caller still has
                // them afterwards.
                return game.State.EnemiesState.Enemies.Select(enemy => enemy.Position).ToList();
            }
        }
    }
}

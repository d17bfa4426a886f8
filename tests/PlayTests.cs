/*
 * Plays short scenes through GameRun and checks the game's rules through the services that Probe
 * exposes. The scenes cover what a bullet hits and scores, what touching an enemy costs, pausing,
 * the extra life, the ends of the rank and CollisionManager's ellipse tests. Where reaching a
 * state by play would take long, such as a score or a rank, the scene sets it directly. Enemies
 * are placed with Add so their positions are known. Durations are made of whole frames of
 * GameRun.FrameTime, so a time in seconds rounds up to the next frame.
 */
using System;
using System.IO;
using System.Windows.Forms;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;
using Xunit;

namespace TroubleInEuclidea.Tests
{
    public class PlayTests
    {
        [Fact]
        public void ABulletKillsTheFirstEnemyItHitsForItsPointsAndGoesNoFurther()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                // Both enemies lie on the x axis with the second beyond the first, so a bullet
                // that went on after its first hit would remove the second too. The score is zero
                // after Space, so it equals first.Points only after a single kill.
                var first = game.Add<ParallelogramEnemy>(3, 0);
                var second = game.Add<ParallelogramEnemy>(6, 0);
                game.FireOnce();
                game.Run(1);

                Assert.Equal(first.Points, game.State.PlayerState.Score);
                Assert.DoesNotContain(first, game.State.EnemiesState.Enemies);
                Assert.Contains(second, game.State.EnemiesState.Enemies);
            }
        }

        [Fact]
        public void TouchingAnEnemyCostsALifeAndARankClearsTheOthersAndTheShipComesBackAfterThreeSeconds()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                // The test expects one lost rank to take Skilled down to Amateur.
                game.State.GameState.Difficulty = DifficultyLevel.Skilled;
                // The triangle far off at (-8, 4) must go too, since every enemy is cleared on the
                // death; the parallelogram at the origin is expected to touch the ship within one
                // frame.
                game.Add<TriangleEnemy>(-8, 4);
                game.Add<ParallelogramEnemy>(0, 0);
                game.Step();

                // A new game starts with 4 lives, so 3 means exactly one was lost.
                Assert.Equal(3, game.State.PlayerState.Lives);
                Assert.False(game.State.PlayerState.Alive);
                Assert.Equal(DifficultyLevel.Amateur, game.State.GameState.Difficulty);
                Assert.Empty(game.State.EnemiesState.Enemies);

                // The 2.9 s run is 175 frames, about 2.917 s, still short of three seconds; the
                // next 0.2 s adds 13 frames and passes it.
                game.Run(2.9);
                Assert.False(game.State.PlayerState.Alive);
                game.Run(0.2);
                Assert.True(game.State.PlayerState.Alive);
                // The ship comes back flashing and not ready, as it does at the start of a game.
                Assert.False(game.State.PlayerState.Ready);
            }
        }

        [Fact]
        public void EnterPausesAndResumesAGameAndDoesNothingOnTheTitle()
        {
            using (var game = new GameRun())
            {
                // Return on the title screen must not pause the game that Space then starts.
                game.Press(Keys.Return);
                game.StartGame();
                Assert.False(game.State.GameState.Paused);

                game.Press(Keys.Return);
                Assert.True(game.State.GameState.Paused);
                // D stays held through the pause and the resume, so movement after resuming shows
                // that the held key still counts.
                game.Hold(Keys.D);
                var position = game.State.PlayerState.Position;
                game.Run(0.5);
                Assert.Equal(position, game.State.PlayerState.Position);

                game.Press(Keys.Return);
                Assert.False(game.State.GameState.Paused);
                game.Run(0.2);
                Assert.True(game.State.PlayerState.Position.x > position.x);
            }
        }

        [Fact]
        public void AnExtraLifeComesOncePastTenThousandPointsInEveryGame()
        {
            using (var game = new GameRun())
            {
                game.StartGame();
                // 10025 is past 10,000, so one frame later the 4 lives of a new game become 5.
                game.State.PlayerState.Score = 10025;
                game.Run(0.1);
                Assert.Equal(5, game.State.PlayerState.Lives);

                // A game over, then Space starts the next game
                game.State.PlayerState.Lives = 1;
                // With one life left, the enemy at the origin ends the game, and 3.2 s is given
                // for the return to the title before Space.
                game.Add<ParallelogramEnemy>(0, 0);
                game.Run(3.2);
                game.StartGame();
                // StartGame sets the score back to 0, so 10025 is set again; a fifth life here
                // shows that the bonus comes once per game, not once per run.
                game.State.PlayerState.Score = 10025;
                game.Run(0.1);
                Assert.Equal(5, game.State.PlayerState.Lives);
            }
            // The game over wrote HiScore.xml, and deleting it keeps other tests from reading this
            // score.
            File.Delete("HiScore.xml");
        }

        [Fact]
        public void TheRankMovesOneLevelAndStopsAtItsEnds()
        {
            using (var game = new GameRun())
            {
                // The rank is changed on GameState directly, without starting a game.
                var state = game.State.GameState;
                state.Difficulty = DifficultyLevel.Gentleman;
                state.DifficultyTimer = TimeSpan.FromSeconds(5);
                state.UpgradeDifficulty();
                // Gentleman moves up to Korean and the move clears DifficultyTimer; Korean is the
                // top rank, so a second upgrade leaves it there.
                Assert.Equal(DifficultyLevel.Korean, state.Difficulty);
                Assert.Equal(TimeSpan.Zero, state.DifficultyTimer);
                state.UpgradeDifficulty();
                Assert.Equal(DifficultyLevel.Korean, state.Difficulty);

                state.Difficulty = DifficultyLevel.Amateur;
                state.DifficultyTimer = TimeSpan.FromSeconds(5);
                state.DowngradeDifficulty();
                // Amateur moves down to Noob, the bottom rank, where a second downgrade changes
                // nothing.
                Assert.Equal(DifficultyLevel.Noob, state.Difficulty);
                Assert.Equal(TimeSpan.Zero, state.DifficultyTimer);
                state.DowngradeDifficulty();
                Assert.Equal(DifficultyLevel.Noob, state.Difficulty);
            }
        }

        [Fact]
        public void EllipsesOverlapAnEnemyButNotTheExceptionAndACollisionPushesAway()
        {
            using (var game = new GameRun())
            {
                var collisions = game.State.CollisionManager;
                var enemy = game.Add<SquareEnemy>(0, 0);
                // The distance is the offset divided by the summed radius, so together the checks
                // at 0.3 and 0.4 require that radius along x to be above 0.3 and at most 0.4.
                var size = new TV_2DVECTOR(0.35f, 0.35f);

                Assert.Same(enemy, collisions.OverlapsAny(new TV_2DVECTOR(0.3f, 0), size));
                Assert.Null(collisions.OverlapsAny(new TV_2DVECTOR(0.4f, 0), size));
                // The same position with the enemy given as the exception finds nothing, because
                // the exception is skipped.
                Assert.Null(collisions.OverlapsAny(new TV_2DVECTOR(0.3f, 0), size, enemy));

                // 0.5 moved by -0.2 lands at 0.3, which overlaps; the way out from the enemy at
                // the origin is (0.3, 0), so the push points along positive x with y at zero.
                var hit = collisions.CollideEllipses(new TV_2DVECTOR(0.5f, 0), size, new TV_2DVECTOR(-0.2f, 0));
                Assert.True(hit.Collided);
                Assert.True(hit.Response.x > 0);
                Assert.Equal(0, hit.Response.y, 3);

                // Moving to 0.7 meets nothing, and the response is the zero vector.
                var miss = collisions.CollideEllipses(new TV_2DVECTOR(0.5f, 0), size, new TV_2DVECTOR(0.2f, 0));
                Assert.False(miss.Collided);
                Assert.Equal(new TV_2DVECTOR(), miss.Response);
            }
        }
    }
}

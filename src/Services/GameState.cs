/*
 * Shared game state: the difficulty rank, the timers toward the next rank and the next wave, and
 * the pause flag.
 */
using System;
using ComponentFramework;
using ComponentFramework.Modules;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services
{
    internal class GameState : Service, IGameState
    {
        public GameState(ICore core)
            : base(core)
        {
        }

        public DifficultyLevel Difficulty { get; set; }
        public TimeSpan DifficultyTimer { get; set; }
        public TimeSpan EnemiesTimer { get; set; }
        public bool Paused { get; set; }

        public void UpgradeDifficulty()
        {
            // Stops at Korean but resets the timer either way, so the next rise waits a full
            // duration.
            if (Difficulty < DifficultyLevel.Korean)
                Difficulty++;
            DifficultyTimer = TimeSpan.Zero;
        }

        public void DowngradeDifficulty()
        {
            // Stops at Noob; the timer reset likewise restarts the wait.
            if (Difficulty > DifficultyLevel.Noob)
                Difficulty--;
            DifficultyTimer = TimeSpan.Zero;
        }
    }
}

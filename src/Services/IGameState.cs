/*
 * Service holding shared game state: the current DifficultyLevel, two TimeSpan timers, a pause
 * flag, and methods to downgrade or upgrade the difficulty.
 */
using ComponentFramework.Modules;
using System;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services {
    internal interface IGameState : IService {
        DifficultyLevel Difficulty { get; set; }
        TimeSpan DifficultyTimer { get; set; }
        TimeSpan EnemiesTimer { get; set; }
        bool Paused { get; set; }

        void DowngradeDifficulty();
        void UpgradeDifficulty();
    }
}

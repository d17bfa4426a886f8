using System;
using System.Collections.Generic;
using System.Linq;
using ComponentFramework;
using ComponentFramework.Modules;
using TroubleInEuclidea.Components.Waves;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    /// <summary>
    /// While a game runs, raises the rank each time its duration passes and starts a
    /// wave of enemies each time its wave period passes.
    /// </summary>
    [AutoLoad]
    internal class WaveSpawner : Component
    {
        private WaveType? lastWave;

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        public WaveSpawner(ICore core)
            : base(core)
        {
        }

        public override void Update(TimeSpan elapsedTime)
        {
            if (GameState.Paused || !PlayerState.Alive)
                return;

            GameState.DifficultyTimer += elapsedTime;
            if (GameState.DifficultyTimer.TotalSeconds > GameState.Difficulty.GetDuration())
                GameState.UpgradeDifficulty();

            GameState.EnemiesTimer += elapsedTime;
            if (GameState.EnemiesTimer.TotalSeconds > GameState.Difficulty.GetWaveFrequency())
            {
                GameState.EnemiesTimer = TimeSpan.Zero;
                StartWave();
            }
        }

        private void StartWave()
        {
            var enemyType = Pick(GameState.Difficulty.GetAvailableEnemies(), EnemyTypeExtensions.GetOccurence);

            // The types that the rank offers, the enemy supports and may come while the
            // last wave's enemies are still about
            var waveTypes = GameState.Difficulty.GetAvailableWaves().Intersect(enemyType.GetSupportedWaveTypes());
            if (lastWave.HasValue)
                waveTypes = waveTypes.Intersect(lastWave.Value.GetSimultaneousWaves());
            var waveType = Pick(waveTypes, WaveTypeExtensions.GetOccurence);
            lastWave = waveType;

            var wave = (Component)Activator.CreateInstance(waveType.GetClass(enemyType), Core);
            ((IWave)wave).Count = (int)(RandomHelper.Random.Next(1, enemyType.GetMaximumWaveSize() + 1)
                                        * waveType.GetWaveCountModifier());
            Core.LoadComponent(wave);

            SoundManager.Play(SoundManager.Load(enemyType.GetSpawnSound(waveType)));
        }

        /// <summary>
        /// One of the choices, drawn with the chance of its weight.
        /// </summary>
        private static T Pick<T>(IEnumerable<T> choices, Func<T, double> weight)
        {
            var list = choices.ToList();
            double drawn = RandomHelper.Between(0, list.Sum(weight));
            foreach (var choice in list)
            {
                drawn -= weight(choice);
                if (drawn < 0)
                    return choice;
            }
            return list.Last();
        }
    }
}

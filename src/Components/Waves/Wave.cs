/*
 * Base class for waves, which are short-lived components that create a batch of enemies and
 * register them with IEnemiesState. Count must be set before Initialize, which creates the enemies
 * and then lets the derived class place them. By default the wave unloads itself on its first
 * Update and leaves the enemies as independent components. Waves draw nothing.
 */
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using System;
using System.Diagnostics;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    internal abstract class Wave<T> : Component, IWave
        where T : Enemy
    {
        /// <summary>
        /// The time TryPlace may spend searching for a free spot, about 67 ms.
        /// </summary>
        private const float PlacementRetryLimit = 1.0f / 15.0f;

        [ServiceDependency]
        public ICollisionManager CollisionManager { protected get; set; }

        [ServiceDependency]
        public ILevelState LevelState { protected get; set; }

        [ServiceDependency]
        public IEnemiesState EnemiesState { protected get; set; }

        protected Wave(ICore core) : base(core)
        {}

        public int Count
        {
            // Only allocates the slots; the enemies are created in Initialize.
            set { WaveEnemies = new T[value]; }
        }

        public sealed override void Initialize()
        {
            CreateEnemies();
            PlaceEnemies();
        }

        protected abstract void PlaceEnemies();

        protected virtual void CreateEnemies()
        {
            // Each new enemy is both stored in WaveEnemies and added to EnemiesState.
            for (var i = 0; i < WaveEnemies.Length; i++)
            {
                EnemiesState.Enemies.Add(WaveEnemies[i] = Core.CreateAndLoadComponent<T>());
            }
        }

        /// <summary>
        /// Samples positions from placingFunction until one has no overlap. If the time runs out,
        /// the enemy is unloaded, its position is never set, and false is returned.
        /// </summary>
        protected bool TryPlace(T enemy, Func<TV_2DVECTOR> placingFunction)
        {
            var stopwatch = new Stopwatch();
            stopwatch.Start();

            var position = placingFunction.Invoke();
            // A non-null result means the candidate spot overlaps something.
            while (CollisionManager.OverlapsAny(position, enemy.Size, enemy) != null)
            {
                // The stopwatch starts before the first sample, so the time limit covers that
                // sample too.
                if (stopwatch.Elapsed.TotalSeconds > PlacementRetryLimit)
                {
                    Core.UnloadComponent(enemy);
                    return false;
                }

                position = placingFunction.Invoke();
            }

            enemy.Position = position;
            return true;
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // By default a wave lives for a single update; BurstWave overrides this to keep
            // spawning.
            DieOut();
        }

        protected void DieOut()
        {
            Core.UnloadComponent(this);
        }

        public sealed override void Draw() {}
        public sealed override void PreDraw() {}
        public sealed override void PostDraw() {}

        protected T[] WaveEnemies { get; private set; }
    }
}

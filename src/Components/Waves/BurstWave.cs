/*
 * Spawns enemies one at a time from a corner of the level instead of all at once. CreateEnemies
 * picks the corner, choosing at random for any direction left unset, and spawns the first enemy.
 * Update then adds one more enemy every Frequency seconds until SpawnCount reaches Count, and the
 * wave unloads itself.
 */
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using System;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    internal class BurstWave<T> : Wave<T>
        where T : Enemy
    {
        private const float Padding = 1.0f;
        /// <summary>
        /// The number of seconds between spawns.
        /// </summary>
        private const float Frequency = 4.0f / 10.0f;

        private int SpawnCount { get; set; }

        public Direction Horizontal { get; set; }
        public Direction Vertical { get; set; }
        private TimeSpan TimeAccumulator { get; set; }

        public BurstWave(ICore core)
            : base(core)
        {}

        protected override void CreateEnemies()
        {
            if (Horizontal == Direction.None)
                Horizontal = RandomHelper.Probability(0.5) ? Direction.Left : Direction.Right;

            if (Vertical == Direction.None)
                Vertical = RandomHelper.Probability(0.5) ? Direction.Up : Direction.Down;
            
            CreateAndPlace();
        }

        private void CreateAndPlace()
        {
            var enemy = Core.CreateAndLoadComponent<T>();
            EnemiesState.Enemies.Add(enemy);
            // The corner position is inset by Padding: Left plus Up gives (-1, 1) times (9, 5),
            // which is (-9, 5) on a 20x12 level.
            enemy.Position = (Horizontal.AsVector() + Vertical.AsVector()).ComponentWiseProduct(LevelState.Size / 2 - Padding * Vector2.One);
            SpawnCount++;
        }

        protected override void PlaceEnemies()
        {
            // Enemies are placed as they spawn, with no overlap check.
            return;
        }

        public override void Update(TimeSpan elapsedTime)
        {
            TimeAccumulator += elapsedTime;

            // At most one enemy spawns per Update, and the leftover time carries over. With a
            // Count of 3, spawns happen at the start, just after 0.4 s and just after 0.8 s; the
            // last one unloads the wave.
            if (TimeAccumulator.TotalSeconds > Frequency)
            {
                TimeAccumulator -= TimeSpan.FromSeconds(Frequency);
                CreateAndPlace();

                if (SpawnCount >= WaveEnemies.Length)
                    DieOut();
            }
        }
    }
}

/*
 * Splits a wave into four BurstWave components, one per corner combination of left/right and
 * up/down, each taking a quarter of the enemy count.
 */
using ComponentFramework;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    class SynchronousBurstWave<T> : Wave<T>
        where T : Enemy
    {
        public SynchronousBurstWave(ICore core)
            : base(core)
        {
        }

        protected override void CreateEnemies()
        {
            // Integer division, so 10 enemies give 2 per burst and 8 in total.
            int eachCount = WaveEnemies.Length / 4;
            Core.LoadComponent(new BurstWave<T>(Core)
                                   {
                                       Horizontal = Direction.Left,
                                       Vertical = Direction.Up,
                                       Count = eachCount
                                   });
            Core.LoadComponent(new BurstWave<T>(Core)
            {
                Horizontal = Direction.Left,
                Vertical = Direction.Down,
                Count = eachCount
            });
            Core.LoadComponent(new BurstWave<T>(Core)
            {
                Horizontal = Direction.Right,
                Vertical = Direction.Up,
                Count = eachCount
            });
            Core.LoadComponent(new BurstWave<T>(Core)
            {
                Horizontal = Direction.Right,
                Vertical = Direction.Down,
                Count = eachCount
            });
        }

        /// <summary>
        /// Placement is left to the four BurstWave components loaded in CreateEmitter's
        /// counterpart, CreateEnemies.
        /// </summary>
        protected override void PlaceEnemies()
        {
            // Empty because it's handled above
        }
    }
}

/*
 * Places all of a wave's enemies at random around one center point, which is either Center or a
 * random point inside the level. Spots that overlap are retried through TryPlace.
 */
using System;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    internal class ClusterWave<T> : Wave<T>
        where T : Enemy
    {
        public ClusterWave(ComponentFramework.ICore core) : base(core)
        {}

        private static readonly TV_2DVECTOR ClusterDensity = new TV_2DVECTOR(1.0f, 1.0f);

        public TV_2DVECTOR? Center { get; set; }

        protected override void PlaceEnemies()
        {
            // Centered(Size.x / 2) spans the whole level width, from -10 to 10 on a 20-wide level.
            var center = Center ?? new TV_2DVECTOR(RandomHelper.Centered(LevelState.Size.x / 2),
                RandomHelper.Centered(LevelState.Size.y / 2));

            // The cluster's area grows with the number of enemies in it
            var spread = ClusterDensity * (float)Math.Sqrt(WaveEnemies.Length);
            foreach (var enemy in WaveEnemies)
            {
                // With 4 enemies the spread is 2, so each enemy lands within ±2 of the center on
                // both axes; positions are not limited to the level here.
                TryPlace(enemy, () => center + new TV_2DVECTOR(RandomHelper.Centered(spread.x),
                    RandomHelper.Centered(spread.y)));
            }
        }
    }
}

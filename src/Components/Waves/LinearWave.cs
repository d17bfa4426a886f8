/*
 * Lines the wave's enemies up along one level edge, inset by Padding, evenly spaced from one end
 * toward the other.
 */
using ComponentFramework;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    class LinearWave<T> : Wave<T>
        where T : Enemy
    {
        private const float Padding = 1f;
        public Direction Direction { get; set; }

        public LinearWave(ICore core)
            : base(core)
        {
        }

        protected override void PlaceEnemies()
        {
            // An unset direction is chosen at random.
            if (Direction == Direction.None)
                Direction = RandomHelper.EnumField<Direction>(true);
            
            // The half-extent along the edge, so the tangent runs from the edge's centre to its
            // corner.
            var tangent = Direction.GetTangent().AsVector().ComponentWiseProduct(LevelState.Size / 2 - Padding * Vector2.One);

            TV_2DVECTOR startingPoint = Direction.AsVector().ComponentWiseProduct(LevelState.Size / 2 - Padding * Vector2.One);

            float divider = (float)WaveEnemies.Length / 2;

            for (int i = 0; i < WaveEnemies.Length; i++)
            {
                // With 4 enemies the divider is 2, giving factors 1, 0.5, 0 and −0.5. Enemies
                // start at one corner and stop short of the other.
                WaveEnemies[i].Position = startingPoint + ((divider - i) / divider) * tangent;
            }
        }
    }
}

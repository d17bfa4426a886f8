using System.Linq;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services
{
    /// <summary>
    /// Finds the enemies that an ellipse meets; each enemy is the ellipse of its size
    /// around its position.
    /// </summary>
    internal class CollisionManager : Service, ICollisionManager
    {
        [ServiceDependency]
        public IEnemiesState EnemiesState { private get; set; }

        public CollisionManager(ICore core)
            : base(core)
        {
        }

        public Enemy OverlapsAny(TV_2DVECTOR origin, TV_2DVECTOR size)
        {
            return OverlapsAny(origin, size, null);
        }

        public Enemy OverlapsAny(TV_2DVECTOR origin, TV_2DVECTOR size, Enemy exception)
        {
            return EnemiesState.Enemies.FirstOrDefault(enemy => enemy != exception && Distance(origin, size, enemy) < 1);
        }

        public CollisionResponse CollideEllipses(TV_2DVECTOR origin, TV_2DVECTOR size, TV_2DVECTOR velocity)
        {
            return CollideEllipses(origin, size, velocity, null);
        }

        /// <summary>
        /// Whether the ellipse, moved by the velocity, meets an enemy; if it does, the response
        /// pushes it away from that enemy by half of their overlap.
        /// </summary>
        public CollisionResponse CollideEllipses(TV_2DVECTOR origin, TV_2DVECTOR size, TV_2DVECTOR velocity,
                                                 Enemy exception)
        {
            var moved = origin + velocity;
            var other = OverlapsAny(moved, size, exception);
            if (other == null)
                return new CollisionResponse { Response = Vector2.Zero };

            var away = moved - other.Position;
            if (away.AlmostEqual(Vector2.Zero))
                away = new TV_2DVECTOR(RandomHelper.Centered(1), RandomHelper.Centered(1));
            var radii = (size + other.Size) / 2;
            return new CollisionResponse
            {
                Collided = true,
                Response = Vector2.Normalize(away).ComponentWiseProduct(radii) * ((1 - Distance(moved, size, other)) / 2)
            };
        }

        /// <summary>
        /// The distance between the centres in units of the two ellipses' summed radii:
        /// below 1, they overlap.
        /// </summary>
        private static float Distance(TV_2DVECTOR origin, TV_2DVECTOR size, Enemy enemy)
        {
            var radii = (size + enemy.Size) / 2;
            var delta = origin - enemy.Position;
            return Vector2.Length(new TV_2DVECTOR(delta.x / radii.x, delta.y / radii.y));
        }
    }
}

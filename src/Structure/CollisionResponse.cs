/*
 * Holds the result of a collision query; when Collided is true, Enemy adds Response to its
 * velocity.
 */
using MTV3D65;

namespace TroubleInEuclidea.Structure
{
    internal class CollisionResponse
    {
        public bool Collided { get; set; }
        public TV_2DVECTOR Response { get; set; }
    }
}

/*
 * Declares collision queries for an ellipse given by origin and size: CollideEllipses also takes a
 * velocity and returns a CollisionResponse, while OverlapsAny returns an Enemy.
 */
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services {
    internal interface ICollisionManager : IService {
        CollisionResponse CollideEllipses(TV_2DVECTOR origin, TV_2DVECTOR size, TV_2DVECTOR velocity);
        /// <summary>
        /// Each pair of overloads differs only by an extra Enemy parameter named exception.
        /// </summary>
        CollisionResponse CollideEllipses(TV_2DVECTOR origin, TV_2DVECTOR size, TV_2DVECTOR velocity,
                                          Enemy exception);
        Enemy OverlapsAny(TV_2DVECTOR origin, TV_2DVECTOR size);
        Enemy OverlapsAny(TV_2DVECTOR origin, TV_2DVECTOR size, Enemy exception);
    }
}

/*
 * Service exposing the enemies as a List<Enemy>, a mutable list type rather than a read-only view.
 */
using System.Collections.Generic;
using ComponentFramework.Modules;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services {
    internal interface IEnemiesState : IService {
        List<Enemy> Enemies { get; }
    }
}

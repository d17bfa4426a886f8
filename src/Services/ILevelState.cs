/*
 * Service holding the level's size as a settable 2D vector.
 */
using ComponentFramework.Modules;
using MTV3D65;

namespace TroubleInEuclidea.Services {
    internal interface ILevelState : IService {
        TV_2DVECTOR Size { get; set; }
    }
}

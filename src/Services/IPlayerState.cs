/*
 * Service holding the player's settable state: the Alive, HasNotDied and Ready flags, position,
 * velocity, the angle Theta, a heading vector, lives and score.
 */
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Services {
    internal interface IPlayerState : IService {
        bool Alive { get; set; }
        bool HasNotDied { get; set; }
        bool Ready { get; set; }
        TV_2DVECTOR Position { get; set; }
        TV_2DVECTOR Velocity { get; set; }
        float Theta { get; set; }
        TV_2DVECTOR Heading { get; set; }
        int Lives { get; set; }
        int Score { get; set; }
    }
}

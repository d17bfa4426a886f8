/*
 * Read-only view of a ship: its position, velocity, size and color as MTV3D65 types.
 */
using MTV3D65;

namespace TroubleInEuclidea.Structure {
    internal interface IShip {
        TV_2DVECTOR Position { get; }
        TV_2DVECTOR Velocity { get; }
        TV_2DVECTOR Size { get; }
        TV_COLOR Color { get; }
    }
}

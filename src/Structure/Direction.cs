/*
 * Four directions with explicit values 1 to 4, and None as 0.
 */
namespace TroubleInEuclidea.Structure {
    internal enum Direction {
        None = 0,
        Up = 1,
        Right = 2,
        Down = 3,
        Left = 4,
    }
}

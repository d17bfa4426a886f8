/*
 * Five enemy shapes with explicit values 0 to 4; the default is Parallelogram.
 */
namespace TroubleInEuclidea.Structure {
    enum EnemyType {
        Parallelogram = 0,
        Triangle = 1,
        Octogon = 2,
        Circle = 3,
        Square = 4,
    }
}

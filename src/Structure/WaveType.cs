/*
 * Six wave patterns with explicit values 0 to 5; the default is Burst.
 */
namespace TroubleInEuclidea.Structure {
    enum WaveType {
        Burst = 0,
        Cluster = 1,
        Linear = 2,
        Random = 3,
        Square = 4,
        SynchronousBurst = 5,
    }
}

/*
 * Difficulty levels with implicit values from 0 (Noob) to 5 (Korean).
 */
namespace TroubleInEuclidea.Structure {
    enum DifficultyLevel {
        Noob,

        Amateur,

        Skilled,

        Addict,

        Gentleman,

        Korean
    }
}

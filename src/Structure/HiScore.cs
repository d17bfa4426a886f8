/*
 * Holds a single score value as a plain public field.
 */
namespace TroubleInEuclidea.Structure
{
    public class HiScore
    {
        public int Score;
    }
}

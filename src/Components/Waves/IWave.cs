/*
 * Exposes a write-only enemy count that wave components accept.
 */
namespace TroubleInEuclidea.Components.Waves
{
    internal interface IWave
    {
        int Count
        {
            set;
        }
    }
}

using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    internal class ClusterWave<T> : Wave<T>
        where T : Enemy
    {
        public ClusterWave(ComponentFramework.ICore core) : base(core)
        {}

        private static readonly TV_2DVECTOR ClusterDensity = new TV_2DVECTOR(1.0f, 1.0f);

        public TV_2DVECTOR? Center { get; set; }
    }
}

/*
 * Holds the playfield size, 20 by 12 units by default; the other code centers the level at the
 * origin and uses half of Size as its bounds.
 */
using ComponentFramework.Modules;
using MTV3D65;

namespace TroubleInEuclidea.Services
{
    internal class LevelState : Service, ILevelState
    {
        public LevelState(ComponentFramework.ICore core)
            : base(core)
        {
            Size = new TV_2DVECTOR(20, 12);
        }

        public TV_2DVECTOR Size { get; set; }
    }
}

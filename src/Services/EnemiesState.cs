/*
 * Service exposing one shared list of live enemies, starting empty. Player clears it on death.
 */
using System.Collections.Generic;
using ComponentFramework;
using ComponentFramework.Modules;
using TroubleInEuclidea.Components.Enemies;

namespace TroubleInEuclidea.Services
{
    class EnemiesState : Service, IEnemiesState
    {
        public EnemiesState(ICore core)
            : base(core)
        {
            Enemies = new List<Enemy>();
        }

        public List<Enemy> Enemies { get; private set; }
    }
}

/*
 * Shared record of the player's position, motion, lives, score and status flags. Facing is stored
 * as the Heading vector, and Theta gives it as an angle.
 */
using ComponentFramework.Modules;
using MTV3D65;
using System;

namespace TroubleInEuclidea.Services
{
    internal class PlayerState : Service, IPlayerState
    {
        public PlayerState(ComponentFramework.ICore core)
            : base(core)
        {
            Heading = new TV_2DVECTOR(1, 0);
        }

        public TV_2DVECTOR Position { get; set; }
        public TV_2DVECTOR Velocity { get; set; }
        public int Lives { get; set; }
        public bool HasNotDied { get; set; }
        public bool Alive { get; set; }
        public bool Ready { get; set; }
        public int Score { get; set; }

        public float Theta
        {
            // The result lies in (-π, π]; the initial heading (1, 0) gives 0, and the length of
            // Heading does not affect it.
            get { return (float)Math.Atan2(Heading.y, Heading.x); }
            // Stores a unit heading: a value of π/2 gives about (0, 1).
            set { Heading = new TV_2DVECTOR((float)Math.Cos(value), (float)Math.Sin(value)); }
        }

        public TV_2DVECTOR Heading { get; set; }
    }
}

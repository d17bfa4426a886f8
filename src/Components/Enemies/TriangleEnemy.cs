using System;
using ComponentFramework;
using MTV3D65;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Enemies
{
    /// <summary>
    /// A triangle shaped which will stay within its bounding box, but
    /// will randomly slide around. This enemy may seeming bouncing off the
    /// extremeties of the level.
    /// </summary>
    internal class TriangleEnemy : Enemy
    {
        private const float ImpulseSpeed = 0.1f;
        private const float Friction = 0.99f;

        private const float MinStreakDuration = 0.5f;
        private const float MaxStreakDuration = 3f;

        /// <summary>
        /// Starts at zero, so the first Act call picks a streak at once.
        /// </summary>
        private double streakTimeLeft;
        private float destinationTheta;

        public TriangleEnemy(ICore core)
            : base(core)
        { }

        protected override void Act(TimeSpan elapsedTime)
        {
            // Once our previous changes have run their course, we'll select
            // a new direction to head in.
            if (streakTimeLeft <= 0)
            {
                // Each streak lasts between 0.5 and 3 seconds.
                streakTimeLeft = RandomHelper.Between(MinStreakDuration, MaxStreakDuration);

                // Add a bit of randomness, plus allow momentum to slowly carry us
                // in the opposite direction of the wave we're in.

                var randomness = new TV_2DVECTOR(
                    RandomHelper.Centered(0.1f),
                    RandomHelper.Centered(0.1f));

                // A random weight blends a small random nudge with an impulse of 0.1 toward the
                // origin, since Position * -1 points back to the center.
                Velocity += Vector2.Lerp(randomness, Vector2.Normalize(Position * -1) * ImpulseSpeed,
                    RandomHelper.Between(0.0, 1.0));

                // Point ourselves in the general direction of the impulse
                destinationTheta = MathHelper.WrapAngle(MathHelper.Pi - MathHelper.LookAt(
                    Velocity.y, Velocity.x, Direction.Up));
            }

            // Enforce friction
            Velocity *= Friction;
            // Move on towards out destination orientation
            Theta = MathHelper.CurveAngle(Theta, destinationTheta, ImpulseSpeed);

            // May go negative; the next call then starts a new streak.
            streakTimeLeft -= elapsedTime.TotalSeconds;
        }

        public override EnemyType Type
        {
            get { return EnemyType.Triangle; }
        }

        public override TV_2DVECTOR Size
        {
            get { return new TV_2DVECTOR(0.75f, 0.75f); }
        }

        protected override string Texture
        {
            get { return "Triangle"; }
        }

        public override TV_COLOR Color
        {
            get { return new TV_COLOR(1f, 0.15f, 0.05f, 1f); }
        }

        public override int Points
        {
            get { return 50; }
        }
    }
}

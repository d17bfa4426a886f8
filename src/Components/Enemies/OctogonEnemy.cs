/*
 * Drives an enemy that homes in on the player while wobbling along a circular path. Each Act call
 * first adds a small rotating push taken from a phase accumulator. While the player is alive, it
 * then adds a push toward the player. Finally it clamps the velocity to a limit scaled by frame
 * time. Initialize starts the accumulator at a random phase, so separate instances begin at
 * different points of the wobble.
 */
using System;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Enemies
{
    internal class OctogonEnemy : Enemy
    {
        /// <summary>
        /// Speed cap per second. Act multiplies it by the frame time and uses the result as the
        /// clamp bound for each component.
        /// </summary>
        private const float TerminalVelocity = 2f;
        private const float Acceleration = 0.03f;
        private const float RotateSpeed = 0.1f;

        /// <summary>
        /// Phase of the wobble in seconds, kept between 0 and 2π by the wrap in Act.
        /// </summary>
        private TimeSpan accumulator;

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        public OctogonEnemy(ICore core)
            : base(core)
        { }

        public override void Initialize()
        {
            base.Initialize();

            accumulator = TimeSpan.FromSeconds(
                RandomHelper.Between(0, MathHelper.TwoPi));
        }

        protected override void Act(TimeSpan elapsedTime)
        {
            // Unit vector toward the player. A zero distance gives a zero vector so that the
            // division never divides by zero.
            var difference = PlayerState.Position - Position;
            var length = Vector2.Length(difference);
            var direction = (length == 0f)
                ? Vector2.Zero : (difference / length);

            // pulsate
            accumulator += elapsedTime;
            // The wrap keeps TotalSeconds bounded. The cosine and sine use three times the phase,
            // and 3 × 2π is a whole number of turns, so subtracting 2π leaves the push unchanged.
            if (accumulator.TotalSeconds > MathHelper.TwoPi)
            {
                accumulator -= TimeSpan.FromSeconds(MathHelper.TwoPi);
            }
            // Example: at a phase of 0.5 s the push points along (cos 1.5, sin 1.5), then is
            // scaled by frame time and RotateSpeed.
            Velocity += new TV_2DVECTOR(
                (float)Math.Cos(accumulator.TotalSeconds * 3),
                (float)Math.Sin(accumulator.TotalSeconds * 3))
                * (float)elapsedTime.TotalSeconds * RotateSpeed;

            // seek
            if (PlayerState.Alive) {
                Velocity += direction
                    * Acceleration * (float)elapsedTime.TotalSeconds;
            }
            // At 60 frames per second the bound is about 2 × 0.0167 ≈ 0.033 per component.
            Velocity = Vector2.Clamp(
                Velocity, new TV_2DVECTOR(TerminalVelocity, TerminalVelocity)
                    * (float)elapsedTime.TotalSeconds);
        }

        public override EnemyType Type
        {
            get { return EnemyType.Octogon; }
        }

        public override TV_2DVECTOR Size
        {
            get { return new TV_2DVECTOR(0.9f, 0.9f); }
        }

        protected override string Texture
        {
            get { return "Octogon"; }
        }

        public override TV_COLOR Color
        {
            get { return new TV_COLOR(0.8049f, 0.08549f, 0.15f, 1f); }
        }

        public override int Points
        {
            get { return 75; }
        }
    }
}

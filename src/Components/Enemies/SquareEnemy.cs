/*
 * Defines an enemy that wobbles on a rotating push and accelerates toward the player while the
 * player is alive. Its velocity is clamped every update, and a random starting phase keeps enemies
 * from wobbling in step.
 */
using System;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Enemies
{
    class SquareEnemy : Enemy
    {
        private const float TerminalVelocity = 3.5f;
        private const float Acceleration = 0.1f;
        private const float RotateSpeed = 0.075f;
        /// <summary>
        /// Wobble phase in seconds, kept within one 2π-second cycle.
        /// </summary>
        private TimeSpan accumulator;

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        public SquareEnemy(ComponentFramework.ICore core)
            : base(core)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            // Random phase start so that enemies in the same wave do not wobble in unison.
            accumulator = TimeSpan.FromSeconds(RandomHelper.Between(0, Math.PI * 2));
        }

        protected override void Act(TimeSpan elapsedTime)
        {
            var d = PlayerState.Position - Position;
            // Unit direction to the player. The zero check avoids dividing by zero when the enemy
            // sits exactly on the player.
            var u = d.Length() == 0 ? Vector2.Zero : d / d.Length();

            // Subtracting 2π is seamless because the wobble angle is 6 × seconds, and 6 × 2π is a
            // whole number of turns.
            accumulator += elapsedTime;
            if (accumulator.TotalSeconds > Math.PI * 2)
                accumulator -= TimeSpan.FromSeconds(Math.PI*2);

            // Push of length RotateSpeed × frame time whose direction spins once every 2π/6 ≈ 1.05
            // seconds.
            Velocity += new TV_2DVECTOR((float)Math.Cos(accumulator.TotalSeconds * 6), (float)Math.Sin(accumulator.TotalSeconds * 6))*(float)elapsedTime.TotalSeconds*RotateSpeed;

            // Once the player is dead, enemies stop homing and only wobble.
            if (PlayerState.Alive)
                Velocity += u * Acceleration * (float)elapsedTime.TotalSeconds;

            // The limit scales with frame time, so at 60 fps it is 3.5/60 ≈ 0.058.
            Velocity = Vector2.Clamp(Velocity, new TV_2DVECTOR(TerminalVelocity, TerminalVelocity) * (float)elapsedTime.TotalSeconds);
        }

        public override EnemyType Type
        {
            get { return EnemyType.Square; }
        }

        public override TV_2DVECTOR Size
        {
            get { return new TV_2DVECTOR(0.35f, 0.35f); }
        }

        public override TV_COLOR Color
        {
            get
            {
                return new TV_COLOR(0.8049f, 0.08549f, 0.35f, 1f);
            }
        }

        public override int Points
        {
            get { return 25; }
        }

        protected override string Texture
        {
            get { return "Square"; }
        }
    }
}

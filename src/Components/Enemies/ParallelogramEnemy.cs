/*
 * An enemy that homes in on the player, accelerating toward PlayerState.Position and moving faster
 * when close. Act computes a proximity factor from the distance and swaps to a second texture
 * while the player is near. It then scales both the acceleration and the speed cap by that factor
 * and by elapsed time.
 */
using MTV3D65;
using System;
using ComponentFramework.Modules;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Enemies
{
    internal class ParallelogramEnemy : Enemy
    {
        private const float ProximityThreshold = 1.0f;
        private const float Acceleration = 0.03f;
        private const float TerminalVelocity = 2.0f;

        private bool close = false;
        private int closeTex;
        private int farTex;

        public ParallelogramEnemy(ComponentFramework.ICore core) : base(core) {}

        public override void Initialize()
        {
            // base.Initialize must run first because it creates the Mesh that Act retextures.
            base.Initialize();
            closeTex = TextureFactory.LoadTexture("Parallelogram Close.dds");
            farTex = Globals.GetTex(Texture);
        }

        protected override void Act(TimeSpan elapsedTime)
        {
            var delta = (PlayerState.Position - Position);
            var distance = Vector2.Length(delta);

            // A distance of zero gives no direction instead of a division by zero.
            var unit = distance == 0 ? Vector2.Zero : delta / distance;
            // With ProximityThreshold at 1, this is max(4 / clamp(distance, 3, 12), 1). It is 1 at
            // a distance of 4 or more and rises to 4/3 at 3 or less; a distance of 3.5 gives about
            // 1.14.
            var proximity = Math.Max(ProximityThreshold * 12 / Math.Min(Math.Max(distance, ProximityThreshold * 3), ProximityThreshold * 12) / 3, 1);

            // Close means the player is nearer than 4 units; the texture changes only when this
            // state flips.
            var newClose = proximity > 1;
            if (!close && newClose != close)
            {
                Mesh.SetTexture(closeTex);
            }
            else if (close && !newClose)
            {
                Mesh.SetTexture(farTex);
            }

            close = newClose;

            // A dead player stops the acceleration, but the ship keeps its existing velocity.
            if (PlayerState.Alive)
                Velocity += unit * Acceleration * (float)elapsedTime.TotalSeconds * proximity;

            // Caps each axis separately: at 60 fps with proximity 1, the cap is about ±0.033 per
            // frame.
            Velocity = Vector2.Clamp(Velocity, new TV_2DVECTOR(TerminalVelocity, TerminalVelocity) * (float)elapsedTime.TotalSeconds * proximity);
        }

        public override EnemyType Type
        {
            get { return EnemyType.Parallelogram; }
        }

        public override TV_2DVECTOR Size
        {
            get { return new TV_2DVECTOR(0.6f, 0.9f); }
        }

        protected override string Texture
        {
            get { return "Parallelogram Far"; }
        }

        public override TV_COLOR Color
        {
            get { return new TV_COLOR(0.15f, 0.2f, 1.0f, 1.0f); }
        }

        public override int Points
        {
            get { return 25; }
        }

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }
    }
}

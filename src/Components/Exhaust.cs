/*
 * Draws a rainbow exhaust trail behind the player ship from seven point-sprite emitters.
 * Initialize builds one emitter per particle texture. Each update moves every emitter to just
 * behind the ship, aims it against the ship's velocity, and tints it with a cycling colour.
 * Particles turn black while the ship is still or dead.
 */
using System;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    class Exhaust : Component
    {
        /// <summary>
        /// Number of emitters, and also the number of textures loaded, from Particle0.dds to
        /// Particle6.dds.
        /// </summary>
        private const int ParticleTypes = 7;

        [ServiceDependency]
        public IGameState GameState { private get; set; }
        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        private float colorWheel;
        private TVParticleSystem particles;

        public Exhaust(ComponentFramework.ICore core)
            : base(core)
        {
        }

        public override void Initialize()
        {
            particles = Scene.CreateParticleSystem();
            // Emitter indices match creation order, so emitter i gets texture i and speed 70 + 7i,
            // from 70 up to 112.
            for (int i = 0; i < ParticleTypes; i++)
            {
                particles.CreateEmitter(CONST_TV_EMITTERTYPE.TV_EMITTER_POINTSPRITE, 100);
                particles.SetPointSprite(i, TextureFactory.LoadTexture("Particle" + i + ".dds"), 0.175f, true, 0.175f);
                particles.SetEmitterAlphaBlending(i, CONST_TV_PARTICLECHANGE.TV_CHANGE_ALPHA, CONST_TV_BLENDINGMODE.TV_BLEND_ALPHA);
                particles.SetEmitterAlphaTest(i, false);
                particles.SetEmitterSpeed(i, 70 + i * 7);
                particles.SetEmitterPower(i, 0.6f, 0.4f);
                particles.SetEmitterShape(i, CONST_TV_EMITTERSHAPE.TV_EMITTERSHAPE_SPHERE);
                particles.SetEmitterSphereRadius(i, 0.1f);
            }
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // Returning before particles.Update freezes the trail while the game is paused.
            if (GameState.Paused)
                return;
            
            for (int i = 0; i < ParticleTypes; i++)
            {
                // Adding π points opposite the heading Theta, so emitters sit 0.4 units behind the
                // nose.
                float dx = (float)Math.Cos(PlayerState.Theta + (float)Math.PI) * 0.4f;
                float dy = (float)Math.Sin(PlayerState.Theta + (float)Math.PI) * 0.4f;
                particles.SetEmitterPosition(i, new TV_3DVECTOR(PlayerState.Position.x + dx, PlayerState.Position.y + dy, 0));
                particles.SetEmitterDirection(i, true, new TV_3DVECTOR(-PlayerState.Velocity.x, -PlayerState.Velocity.y, 0), new TV_3DVECTOR(0.5f, 0.5f, 0));
                // 1 when |vx| + |vy| exceeds 0.01, otherwise 0. The colour is multiplied by this,
                // so a still ship gives black particles.
                float intensity = Vector2.Dot(Vector2.Abs(PlayerState.Velocity), Vector2.One) > 0.01f ? 1 : 0;
                if (!PlayerState.Alive)
                    intensity = 0;
                // colorWheel cycles through (0, 3]. Red peaks at 1, green at 2 and blue at 3.
                colorWheel += (float)elapsedTime.TotalSeconds;
                if (colorWheel > 3)
                    colorWheel -= 3;
                // The +0.3 widens each colour band. At colorWheel 1.5, red and green are 0.8 and
                // blue clamps from −0.2 to 0.
                float r = MathHelper.Clamp(1.0f - Math.Abs(colorWheel - 1) + 0.3f, 0, 1);
                float g = MathHelper.Clamp(1.0f - Math.Abs(colorWheel - 2) + 0.3f, 0, 1);
                float b = MathHelper.Clamp(1.0f - Math.Abs(colorWheel - 3) + 0.3f, 0, 1);
                particles.SetParticleDefaultColor(i, new TV_COLOR(r * intensity, g * intensity, b * intensity, 1));
            }
            particles.Update();
        }

        public override void Draw()
        {
            particles.Render();
        }
    }
}

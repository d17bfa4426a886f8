/*
 * Plays a one-shot explosion for a destroyed ship. Initialize builds a particle system with five
 * emitters tinted in the ship's colour and plays a sound chosen by the ship's runtime type. For an
 * octogon it also spawns a cluster wave of four squares at the ship's position. Update advances
 * the particles while the game is unpaused and unloads the component once 1.5 seconds have built
 * up; Draw renders the particles and DisposeInternal destroys them. The ship is read only in
 * Initialize, so its position, size, velocity and colour are captured at that moment.
 */
using System;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Components.Waves;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    internal class ExplodingShip : Component
    {
        /// <summary>
        /// One emitter per fragment texture, loaded as Fragment0.dds through Fragment4.dds.
        /// </summary>
        private const int ParticleTypes = 5;

        private readonly IShip ship;
        /// <summary>
        /// Time since the explosion began. It only advances while the game is unpaused.
        /// </summary>
        private TimeSpan pastTime;
        private TVParticleSystem particles;

        public ExplodingShip(ICore core, IShip ship) : base(core)
        {
            this.ship = ship;
        }

        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        public override void Initialize()
        {
            particles = Scene.CreateParticleSystem();

            // Every Set call addresses the emitter by the loop index i, right after that emitter
            // is created.
            for (var i = 0; i < ParticleTypes; i++)
            {
                // A player explosion gets 20 particles per emitter (100 in all) and a power drawn
                // between 1 and 4. An enemy gets 3 per emitter (15 in all) and a power drawn
                // between 0.5 and 1.5.
                var count = (ship is Player) ? 20 : 3;
                var speed = ship is Player
                    ? RandomHelper.Between(1, 4) : RandomHelper.Between(0.5, 1.5);

                particles.CreateEmitter(CONST_TV_EMITTERTYPE.TV_EMITTER_BILLBOARD, count);
                particles.SetBillboard(i, TextureFactory.LoadTexture("Fragment" + i + ".dds"), 0.25f, 0.25f);
                particles.SetEmitterAlphaBlending(i, CONST_TV_PARTICLECHANGE.TV_CHANGE_ALPHA,
                    CONST_TV_BLENDINGMODE.TV_BLEND_ALPHA);
                particles.SetEmitterAlphaTest(i, false);
                particles.SetEmitterSpeed(i, i);
                particles.SetEmitterPower(i, speed, 1.5f);
                particles.SetEmitterShape(i, CONST_TV_EMITTERSHAPE.TV_EMITTERSHAPE_SPHERE);
                // The radius is two thirds of the average side. For example, a 0.9 × 0.9 octogon
                // gives 1.8 / 3 = 0.6.
                particles.SetEmitterSphereRadius(i, (ship.Size.x + ship.Size.y) / 3);
                particles.SetEmitterPosition(i, Vector2.ToVector3(ship.Position));
                particles.SetEmitterDirection(i, true, Vector2.ToVector3(Vector2.Normalize(ship.Velocity)),
                    new TV_3DVECTOR(0.75f, 0.75f, 0));

                // Over the key range 0 to 1.5, each fragment fades from opaque to transparent in
                // the ship's colour while turning to a random angle.
                var keyframes = new[]
                {
                    new TV_PARTICLE_KEYFRAME {
                        fKey = 0,
                        cColor = new TV_COLOR(ship.Color.r, ship.Color.g, ship.Color.b, 1),
                        fSize = new TV_3DVECTOR(1, 1, 1),
                        vRotation = new TV_3DVECTOR()
                    },
                    new TV_PARTICLE_KEYFRAME {
                        fKey = 1.5f,
                        cColor = new TV_COLOR(ship.Color.r, ship.Color.g, ship.Color.b, 0),
                        fSize = new TV_3DVECTOR(1, 1, 1),
                        vRotation = new TV_3DVECTOR(0, 0, RandomHelper.Centered(MathHelper.TwoPi))
                    }
                };


                particles.SetParticleKeyFrames(i, 10, 2, keyframes);
            }

            // The sound is chosen by concrete type. Any ship not listed here, including the
            // player, plays no sound from this component.
            if (ship is ParallelogramEnemy) SoundManager.Play(SoundManager.Load("boom2"), false);
            else if (ship is TriangleEnemy) SoundManager.Play(SoundManager.Load("boom3"), false);
            else if (ship is OctogonEnemy)
            {
                SoundManager.Play(SoundManager.Load("buzz11"), false);

                // Octogons are given special treatment for death; they will split up into
                // four squares.
                var wave = Core.CreateAndLoadComponent<ClusterWave<SquareEnemy>>();
                wave.Count = 4;
                wave.Center = ship.Position;
            }
            else if (ship is SquareEnemy) SoundManager.Play(SoundManager.Load("boom4"), false);
        }

        public override void Update(TimeSpan elapsedTime)
        {
            if (GameState.Paused) return;

            pastTime += elapsedTime;

            // The threshold matches the 1.5 key of the last particle keyframe, so the component is
            // removed when the fade ends.
            if (pastTime.TotalSeconds >= 1.5)
            {
                // Returning here stops the particles from being updated after the component has
                // been unloaded.
                Core.UnloadComponent(this);
                return;
            }

            particles.Update();
        }

        protected override void DisposeInternal()
        {
            // Releases the particle system created in Initialize.
            particles.Destroy();
        }

        public override void Draw()
        {
            particles.Render();
        }
    }
}

/*
 * Provides the shared behaviour of enemy ships. Each Update advances a spawn timer and blinks the
 * sprite while the enemy is still spawning. Once MovementDelay has passed, the derived class
 * steers through Act, and the ship is then moved with collisions resolved by ICollisionManager and
 * kept inside the bounds from ILevelState. Derived classes supply the texture, color, size and
 * points; Initialize reads them to build the sprite, and DisposeInternal destroys it.
 */
using ComponentFramework.Modules;
using MTV3D65;
using System;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Enemies
{
    internal abstract class Enemy : Component, IShip
    {
        private const float SpawnTime = 0.75f;
        private bool flash;
        private TimeSpan sinceSpawned;

        [ServiceDependency]
        public ICollisionManager CollisionManager { private get; set; }

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        [ServiceDependency]
        public ILevelState LevelState { private get; set; }

        protected Enemy(ComponentFramework.ICore core) : base(core) {}
        
        public override void Initialize()
        {
            Mesh = SpriteFactory.CreateSprite(Texture, Color);
            Mesh.SetScale(Size.x, Size.y, 1);
        }

        public sealed override void Update(TimeSpan elapsedTime)
        {
            // While the game is paused, the spawn timer, blinking and movement all stay frozen.
            if (GameState.Paused)
                return;

            sinceSpawned += elapsedTime;

            // Blinks in 150 ms steps: at 200 ms Math.Round(1.33) is 1, which is odd, so the sprite
            // is hidden; at 300 ms it is 2, so the sprite shows.
            if (!Ready)
                flash = Math.Round(sinceSpawned.TotalMilliseconds / 150) % 2 == 0;

            // Act runs before UpdatePosition so that steering changes this frame's velocity.
            if (sinceSpawned.TotalSeconds > MovementDelay)
            {
                Act(elapsedTime);
                UpdatePosition();
            }

            Mesh.SetPosition(Position.x, Position.y, 0);
            Mesh.SetRotation(0, 0, (float)Theta);
        }

        /// <summary>
        /// Velocity is a displacement per frame and is added to Position without scaling by elapsed
        /// time.
        /// </summary>
        private void UpdatePosition()
        {
            var response = CollisionManager.CollideEllipses(Position, Size, Velocity, this);
            if (response.Collided)
                Velocity += response.Response;

            var previous = Position;
            Position += Velocity;
            // For a 20x12 level and a 0.6x0.9 ship, Position stays within ±(9.7, 5.55).
            Position = Vector2.Clamp(Position, LevelState.Size / 2 - Size / 2);

            // Recomputing velocity from the actual move drops the part the clamp blocked, so a
            // ship pushed into a wall stops moving into it.
            Velocity = Position - previous;
        }

        public override void Draw()
        {
            Scene.SetTextureFilter(CONST_TV_TEXTUREFILTER.TV_FILTER_NONE);
            // Once Ready, the sprite renders on every frame; before that, only on flash frames.
            if (flash || Ready)
            {
                Mesh.Render();
            }
        }

        protected override void DisposeInternal()
        {
            Mesh.Destroy();
        }

        protected abstract void Act(TimeSpan elapsedTime);

        protected TVMesh Mesh { get; private set; }

        public double Theta { get; protected set; }
        public TV_2DVECTOR Position { get; internal set; }
        public TV_2DVECTOR Velocity { get; set; }

        public abstract EnemyType Type { get; }
        public abstract TV_2DVECTOR Size { get; }
        protected abstract string Texture { get; }
        public abstract TV_COLOR Color { get; }
        public abstract int Points { get; }

        /// <summary>
        /// True after 0.75 seconds of unpaused time since the first Update.
        /// </summary>
        public bool Ready
        {
            get { return sinceSpawned.TotalSeconds > SpawnTime; }
        }

        public float MovementDelay { get; set; }
    }
}

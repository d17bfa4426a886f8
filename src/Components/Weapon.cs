using System;
using System.Collections.Generic;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    /// <summary>
    /// Handles updating bullets, removing them when they hit anything or go off
    /// screen, and defining the size and look for bullets. Also handles
    /// updating enemies when they hit bullets.
    /// </summary>
    [AutoLoad]
    internal class Weapon : Component
    {
        /// <summary>
        /// Slot ids wrap at 104. At one shot per 0.075 seconds, continuous fire cycles through
        /// every slot in about 7.8 seconds.
        /// </summary>
        private const int InstanceCount = 104;

        private const float BulletSpeed = 10f;
        private const float BulletFrequency = 0.075f;
        private static readonly TV_2DVECTOR BulletSize = new TV_2DVECTOR { x = 0.4f, y = 0.5f };

        private TimeSpan timeSinceLastShot;
        private TVMiniMesh instances;
        private TVMesh template;
        private int nextBulletId;
        private readonly List<BulletState> bullets = new List<BulletState>();

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        [ServiceDependency]
        public IEnemiesState EnemiesState { private get; set; }

        [ServiceDependency]
        public ILevelState LevelState { private get; set; }

        [ServiceDependency]
        public ICollisionManager CollisionManager { private get; set; }

        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        public Weapon(ICore core) : base(core)
        {
        }

        public override void Initialize()
        {
            template = SpriteFactory.CreateSprite("Bullet");
            template.SetScale(BulletSize.x, BulletSize.y, 1);

            instances = Scene.CreateMiniMesh(InstanceCount);
            instances.CreateFromMesh(template);
            instances.SetColor(Globals.RGBA(1, 0.992f, 0.49f, 1)); // Yellow-ish
            instances.SetColorMode(true);
        }

        public override void Update(TimeSpan elapsedTime)
        {
            if (GameState.Paused) return;

            timeSinceLastShot += elapsedTime;

            // Fire a bullet if you press the mouse button.
            if (PlayerState.Alive && PlayerState.Ready && InputEngine.IsMouseButtonPressed(0) && timeSinceLastShot.TotalSeconds > BulletFrequency)
            {
                // Initialize the next bullet (and overwrite the oldest one, if necessary)
                bullets.Add(new BulletState {  Id = nextBulletId, Direction = PlayerState.Heading,
                    InitialVelocity = PlayerState.Velocity * 0.5f });
                instances.EnableMiniMesh(nextBulletId, true);

                // Start it just in front of tip of the ship
                var offset = PlayerState.Position + (PlayerState.Heading / 2);
                instances.SetPosition(offset.x, offset.y, 0, nextBulletId);
                instances.SetRotation(0, 0, PlayerState.Theta, nextBulletId);

                // Prepare next bullet slot
                nextBulletId++;
                if (nextBulletId == InstanceCount) nextBulletId = 0;

                // Reset bullet spawn rate
                timeSinceLastShot = TimeSpan.Zero;

                SoundManager.Play(SoundManager.Load("buzz10"));
            }

            // Update all bullets
            foreach (var bullet in bullets.ToArray())
            {
                // Move the bullet away from the player
                var currentPosition = Vector2.ToVector2(instances.GetPosition(bullet.Id));
                // InitialVelocity is added in full every update, not scaled by time; only the 10
                // units per second along the heading scale with elapsed time.
                var velocity = bullet.InitialVelocity + (bullet.Direction * BulletSpeed
                    * (float)elapsedTime.TotalSeconds);
                currentPosition += velocity;

                // If the bullet hits the walls of the level, remove it
                if (!Vector2.IsInside(currentPosition, LevelState.Size / 1.8f))
                {
                    instances.EnableMiniMesh(bullet.Id, false);
                    bullets.Remove(bullet);
                    continue;
                }

                // Otherwise, check for enemy collisions
                var enemy = CollisionManager.OverlapsAny(currentPosition, BulletSize);
                if (enemy != null)
                {
                    // The hit enemy is unloaded and removed from the shared list before the
                    // explosion is created; ExplodingShip still reads its position, velocity, size
                    // and color.
                    Core.UnloadComponent(enemy);
                    EnemiesState.Enemies.Remove(enemy);
                    PlayerState.Score += enemy.Points;

                    // Explode the enemy
                    Core.LoadComponent(new ExplodingShip(Core, enemy));

                    instances.EnableMiniMesh(bullet.Id, false);
                    bullets.Remove(bullet);
                    continue;
                }

                // Only a bullet that survived this update gets its new position written.
                instances.SetPosition(currentPosition.x, currentPosition.y, 0, bullet.Id);
            }
        }

        public override void Draw()
        {
            instances.Render();
        }

        /// <summary>
        /// A private class to store the state of a single bullet.
        /// </summary>
        private class BulletState
        {
            public int Id { get; set; }
            public TV_2DVECTOR Direction { get; set; }
            public TV_2DVECTOR InitialVelocity { get; set; }
        }
    }
}

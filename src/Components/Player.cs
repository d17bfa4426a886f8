/*
 * Runs the player ship, whose state lives in the shared PlayerState read by other components.
 * While alive, WASD adds thrust and the mouse steers the heading. Motion uses friction and is
 * clamped inside the level. After spawn protection ends, an enemy overlap kills the ship and
 * clears the other enemies. While dead, it waits 3 seconds, then respawns or, after game over,
 * waits for Space to restart. Until Ready it blinks.
 */
using System;
using System.Linq;
using ComponentFramework.Modules;
using IrrKlang;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    class Player : Component, IShip
    {
        private const float MovementSpeed = 1.5f;
        private const float Friction = 0.8f;

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }
        [ServiceDependency]
        public IEnemiesState EnemiesState{private get;set;}
        [ServiceDependency]
        public IGameState GameState { private get; set; }
        [ServiceDependency]
        public ICollisionManager CollisionManager { private get; set; }
        [ServiceDependency]
        public ILevelState LevelState { private get; set; }
        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        private TVMesh mesh;
        private TimeSpan sinceDied;
        private TimeSpan sinceSpawned;
        /// <summary>
        /// Blink phase during spawn protection; Draw uses it.
        /// </summary>
        bool flash;
        private ISound boosterSound;
        /// <summary>
        /// The enemy that killed the player. It stays loaded, frozen, until the respawn unloads it.
        /// </summary>
        private Enemy hitEnemy;

        public Player(ComponentFramework.ICore core)
            : base(core)
        {
        }

        public override void Initialize()
        {
            mesh = SpriteFactory.CreateSprite("Player");
            mesh.SetScale(Size.x, Size.y, 1.0f);

            boosterSound = SoundManager.GetSound(SoundManager.Load("booster"), true, false);

            // Starting at 3 s means the respawn wait is already over, so a not-alive player can
            // spawn immediately.
            sinceDied = TimeSpan.FromSeconds(3);
        }

        public override void Update(TimeSpan elapsedTime)
        {
            if (GameState.Paused)
                return;
            
            if (PlayerState.Alive)
            {
                var controlImpulse = new TV_2DVECTOR();
                if (InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_W))
                    controlImpulse.y += 1;
                if (InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_S))
                    controlImpulse.y -= 1;
                if (InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_D))
                    controlImpulse.x += 1;
                if (InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_A))
                    controlImpulse.x -= 1;

                // The booster sound plays only while a movement key is held.
                boosterSound.Paused = controlImpulse.AlmostEqual(Vector2.Zero);

                // Normalising keeps diagonal thrust as strong as straight thrust.
                controlImpulse = Vector2.Normalize(controlImpulse);
                controlImpulse *= MovementSpeed * (float)elapsedTime.TotalSeconds;

                PlayerState.Velocity += controlImpulse;
                // Friction is applied every update. Holding a key settles at v = 4 × impulse: with
                // impulse 0.025, 0.8(v + 0.025) = v gives v = 0.1.
                PlayerState.Velocity *= Friction;
                PlayerState.Position += PlayerState.Velocity;
                // Keeps the ship's centre inside half the level size minus 0.5 on each axis.
                PlayerState.Position = Vector2.Clamp(PlayerState.Position, LevelState.Size / 2 - Vector2.One / 2);

                int x = 0;
                int y = 0;

                InputEngine.GetMouseState(ref x, ref y);
                // y is negated because mouse movement downward must turn the heading downward in
                // world space.
                var m = new TV_2DVECTOR(x, -y);
                PlayerState.Heading = Vector2.Normalize(Vector2.Lerp(PlayerState.Heading, 
                    PlayerState.Heading + m * 1.75f, 
                    0.01));

                

                // Collisions count only after spawn protection, so a freshly spawned ship cannot
                // die instantly.
                if (PlayerState.Ready)
                {
                    if ((hitEnemy = CollisionManager.OverlapsAny(PlayerState.Position, Vector2.One)) != null)
                    {
                        PlayerState.Alive = false;
                        PlayerState.HasNotDied = false;
                        PlayerState.Lives -= 1;

                        SoundManager.Play(SoundManager.Load("boom1"), false);
                        if (PlayerState.Lives > 0)
                            SoundManager.Play(SoundManager.Load("buzz8"), false);
                        else
                            SoundManager.Play(SoundManager.Load("buzz6"), false);

                        // Difficulty drops on a death unless that death ends the game.
                        if (PlayerState.Lives != 0)
                            GameState.DowngradeDifficulty();

                        // All other enemies are unloaded and the list emptied. The killer stays,
                        // with velocity zeroed below.
                        foreach (var enemy in EnemiesState.Enemies.Where(other => other != hitEnemy))
                            Core.UnloadComponent(enemy);
                        EnemiesState.Enemies.Clear();
                        hitEnemy.Velocity = Vector2.Zero;

                        sinceDied = TimeSpan.Zero;
                        Core.LoadComponent(new ExplodingShip(Core, this));
                    }
                }

                mesh.SetPosition(PlayerState.Position.x, PlayerState.Position.y, 0.0f);
                mesh.SetRotation(0.0f, 0.0f, PlayerState.Theta + (float)Math.PI / 2);
            }
            else
            {
                boosterSound.Paused = true;

                sinceDied += elapsedTime;
                // After 3 s dead, respawn is automatic while lives remain; at game over it needs
                // Space.
                if (sinceDied.TotalSeconds > 3)
                    if (PlayerState.Lives > 0 || InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_SPACE))
                    {
                        // A restart resets lives to 4, the score to 0 and difficulty to Noob, with
                        // the difficulty timer at zero.
                        if (PlayerState.Lives == 0)
                        {
                            PlayerState.Lives = 4;
                            PlayerState.Score = 0;
                            PlayerState.HasNotDied = true;

                            GameState.Difficulty = DifficultyLevel.Noob;
                            GameState.DifficultyTimer = TimeSpan.Zero;
                        }

                        PlayerState.Velocity = Vector2.Zero;

                        sinceSpawned = TimeSpan.Zero;
                        PlayerState.Alive = true;
                        // Not Ready starts the one-second protection and blinking below.
                        PlayerState.Ready = false;

                        if (hitEnemy != null)
                            Core.UnloadComponent(hitEnemy);

                        SoundManager.Play(SoundManager.Load("beep4"));
                    }
            }

            // The flash value comes from time before this frame's increment. At 100 ms it is
            // round(0.67) = 1, hidden; at 250 ms it is round(1.67) = 2, shown; so the ship toggles
            // about every 150 ms.
            if (!PlayerState.Ready)
            {
                // Flash regularly
                flash = Math.Round(sinceSpawned.TotalMilliseconds / 150) % 2 == 0;
                sinceSpawned += elapsedTime;

                if (sinceSpawned.TotalSeconds > 1)
                    PlayerState.Ready = true;
            }
        }

        public override void Draw()
        {
            // Dead ships are hidden. During protection the ship is drawn only on flash frames.
            if (PlayerState.Alive && (PlayerState.Ready || flash))
            {
                Scene.SetTextureFilter(CONST_TV_TEXTUREFILTER.TV_FILTER_NEAREST);
                mesh.Render();
            }
        }

        public TV_2DVECTOR Position
        {
            get { return PlayerState.Position; }
        }

        public TV_2DVECTOR Velocity
        {
            get { return PlayerState.Velocity; }
        }

        public TV_2DVECTOR Size
        {
            get { return new TV_2DVECTOR(0.9f, 0.9f); }
        }

        public TV_COLOR Color
        {
            get { return new TV_COLOR(1, 1, 1, 1); }
        }
    }
}

/*
 * Awards extra lives and two one-time accomplishments, and shows the latest accomplishment as a
 * fading banner. Update grants a life whenever the score exceeds the last rewarded threshold by
 * more than 10,000. It completes Nonviolence when playing Addict with a score of zero, and Korean
 * when playing Korean with HasNotDied set. Each award plays a sound and restarts a four-second
 * banner timer. Draw shows the banner at the bottom centre of the viewport, fading it out over
 * those four seconds.
 */
using System;
using System.Collections.Generic;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    internal class PowerUps : Component
    {
        private enum Accomplishment
        {
            None,
            Nonviolence,
            Korean
        }

        /// <summary>
        /// Holds the texture and completion flag for each accomplishment. None has no entry, so
        /// lookups only happen for the two real accomplishments or when current is not None.
        /// </summary>
        private Dictionary<Accomplishment, AccomplishmentState> accomplishments;

        private TimeSpan timeComplete;
        private Accomplishment current;
        /// <summary>
        /// Score threshold already rewarded, in steps of 10,000.
        /// </summary>
        private int lastScore;

        public PowerUps(ICore core) : base(core)
        { }

        [ServiceDependency]
        public IGameState GameState { private get; set; }

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        public override void Initialize()
        {
            accomplishments = new Dictionary<Accomplishment, AccomplishmentState> {
                { Accomplishment.Nonviolence, new AccomplishmentState {
                    Texture = TextureFactory.LoadTexture("nonviolence.dds")
                }},
                { Accomplishment.Korean, new AccomplishmentState {
                    Texture = TextureFactory.LoadTexture("korean.dds")
                }}
            };
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // Award a life every 10,000 points
            if (PlayerState.Score < lastScore)
                lastScore = 0;
            // Example: at a score of 10,001 with lastScore 0, a life is added and lastScore
            // becomes 10,000, so the next life needs more than 20,000. Only one step is granted
            // per Update, so a jump past several steps is paid out over the following frames.
            if (PlayerState.Score > lastScore + 10000)
            {
                PlayerState.Lives++;
                SoundManager.Play(SoundManager.Load("beep6"));
                lastScore += 10000;
            }

            if (GameState.Difficulty == DifficultyLevel.Addict
                && PlayerState.Score == 0
                && !accomplishments[Accomplishment.Nonviolence].Complete)
            {
                // The Complete flag keeps each accomplishment from being awarded more than once
                // for the lifetime of this component.
                SoundManager.Play(SoundManager.Load("beep7"));
                timeComplete = TimeSpan.Zero;
                current = Accomplishment.Nonviolence;
                accomplishments[current].Complete = true;
            }

            if (GameState.Difficulty == DifficultyLevel.Korean
                && PlayerState.HasNotDied
                && !accomplishments[Accomplishment.Korean].Complete)
            {
                SoundManager.Play(SoundManager.Load("beep7"));
                timeComplete = TimeSpan.Zero;
                current = Accomplishment.Korean;
                accomplishments[current].Complete = true;
            }

            // The banner stays for four seconds after the latest award, then current goes back to
            // None and Draw stops showing it.
            if (current != Accomplishment.None)
            {
                timeComplete += elapsedTime;
                if (timeComplete.TotalSeconds > 4)
                {
                    current = Accomplishment.None;
                }
            }
        }

        public override void Draw()
        {
            if (current != Accomplishment.None)
            {
                // get the size of the viewport
                int width = Core.Engine.GetViewport().GetWidth();
                int height = Core.Engine.GetViewport().GetHeight();
                // The lerp factor is timeComplete / 4. For example, at 2 s it is 0.5, halfway
                // between full opacity and none.
                int notificationColor = Globals.RGBA(0.25f, 1f, 0.25f,
                    MathHelper.Lerp(1f, 0f, (float)timeComplete.TotalSeconds / 4f));

                // The banner texture is 256 × 64, centred horizontally with its bottom edge 5
                // pixels above the viewport's bottom.
                int left = (width / 2) - (256 / 2);
                int top = (height) - 5 - 64;

                Screen2DImmediate.Draw_Texture(accomplishments[current].Texture,
                    left, top, (left + 256 - 1), (top + 64 - 1), notificationColor);
            }
        }

        private class AccomplishmentState
        {
            public int Texture;
            public bool Complete;
        }
    }
}

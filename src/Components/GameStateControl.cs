/*
 * Handles the global keys and the pause overlay. Each Update reads buffered key events and, while
 * the player has lives left, toggles pause on each Return press. Pausing shows the cursor and
 * pauses sound; resuming hides the cursor and resumes sound. It then confines the cursor to the
 * window's client area while unpaused, frees it while paused, and exits the core when Escape is
 * down. Draw dims the viewport and centres the pause texture whenever the game is paused.
 */
using System;
using System.Windows.Forms;
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using TroubleInEuclidea.Services;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    internal class GameStateControl : Component
    {
        private int pause;
        /// <summary>
        /// Filled by GetKeyBuffer, which also reports through count how many entries are valid.
        /// </summary>
        private readonly TV_KEYDATA[] data = new TV_KEYDATA[256];

        [ServiceDependency]
        public ISoundManager SoundManager { private get; set; }

        [ServiceDependency]
        public IGameState GameState {private get; set; }

        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        public GameStateControl(ICore core)
            : base(core)
        { }

        public override void Initialize()
        {
            base.Initialize();

            pause = TextureFactory.LoadTexture("pause.dds");
        }

        public override int Order
        {
            get
            {
                // Near the end, so the 'paused' rectangle will be drawn over
                // everything else.
                return 500;
            }
        }

        public override void Update(TimeSpan elapsedTime)
        {
            int count = 0;
            InputEngine.GetKeyBuffer(data, ref count);
            // With no lives left the Return key is ignored and the pause state cannot change.
            if (PlayerState.Lives > 0)
            {
                // start/resume our game with 'enter'
                for (int i = 0; i < count; i++)
                {
                    var item = data[i];
                    if (item.Key == (int)CONST_TV_KEY.TV_KEY_RETURN
                     && item.Pressed != 0)
                    {
                        // Every Return press in the buffer toggles the state, so two presses in
                        // one frame cancel each other out.
                        GameState.Paused = !GameState.Paused;
                        if (GameState.Paused)
                        {
                            Cursor.Show();
                            SoundManager.Paused = true;
                        }
                        else
                        {
                            Cursor.Hide();
                            SoundManager.Paused = false;
                        }
                    }
                }
            }

            // Protect the mouse cursor
            if (!GameState.Paused)
            {
                // Cursor.Clip is set through the form's Invoke so that the change runs on the
                // form's UI thread. It is reapplied every frame, so the clip follows the window's
                // current screen rectangle.
                Core.Settings.WindowedForm.Invoke(new Action(() => {
                    Cursor.Clip = Core.Settings.WindowedForm.RectangleToScreen(
                        Core.Settings.WindowedForm.ClientRectangle);
                }));
            }
            else
            {
                Core.Settings.WindowedForm.Invoke(new Action(() => {
                    Cursor.Clip = System.Drawing.Rectangle.Empty;
                }));
            }

            // Escape is checked whatever the pause state or the lives left.
            if (InputEngine.IsKeyPressed(CONST_TV_KEY.TV_KEY_ESCAPE))
            {
                Core.Exit();
            }
        }

        public override void Draw()
        {
            if (GameState.Paused)
            {
                // Draw a translucent black rectangle
                int width = Core.Engine.GetViewport().GetWidth();
                int height = Core.Engine.GetViewport().GetHeight();
                // The box covers the viewport from the top-left corner to the last pixel column
                // and row, at half opacity.
                Screen2DImmediate.Draw_FilledBox(
                    0.0f, 0.0f, width - 1, height - 1, Globals.RGBA(0, 0, 0, 0.5f));

                // Draw a 'PAUSED' message in the center of the screen (63 x 28)
                int left = width / 2 - (63 / 2);
                // Example: on a 1280 × 720 viewport, integer division gives left = 640 − 31 = 609
                // and top = 360 − 14 = 346.
                int top = height / 2 - (28 / 2);
                Screen2DImmediate.Draw_Texture(pause,
                    left, top, (left + 63 - 1), (top + 28 - 1),
                    Globals.RGBA(0.25f, 1, 0.25f, 1));
            }
        }
    }
}

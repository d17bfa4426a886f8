// Stand-in for Truevision3D 6.5 (MTV3D65): the keyboard and mouse, read from the events of the
// window that the engine was initialised on.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MTV3D65
{
    public class TVInputEngine
    {
        private static readonly HashSet<int> HeldKeys = new HashSet<int>();
        private static readonly List<TV_KEYDATA> KeyBuffer = new List<TV_KEYDATA>();
        private static bool leftButton;
        private static Point? lastMouse;
        private static int movedX;
        private static int movedY;

        public void Initialize(bool keyboard, bool mouse)
        {
            HeldKeys.Clear();
            KeyBuffer.Clear();
            leftButton = false;
            lastMouse = null;
            movedX = movedY = 0;

            var window = TVEngine.Window;
            if (keyboard)
            {
                window.KeyDown += (sender, e) =>
                {
                    if (HeldKeys.Add((int)e.KeyCode))
                        KeyBuffer.Add(new TV_KEYDATA { Key = (int)e.KeyCode, Pressed = 1 });
                };
                window.KeyUp += (sender, e) =>
                {
                    if (HeldKeys.Remove((int)e.KeyCode))
                        KeyBuffer.Add(new TV_KEYDATA { Key = (int)e.KeyCode, Pressed = 0 });
                };
            }
            if (mouse)
            {
                window.MouseMove += (sender, e) =>
                {
                    if (lastMouse.HasValue)
                    {
                        movedX += e.X - lastMouse.Value.X;
                        movedY += e.Y - lastMouse.Value.Y;
                    }
                    lastMouse = e.Location;
                };
                window.MouseDown += (sender, e) => leftButton |= e.Button == MouseButtons.Left;
                window.MouseUp += (sender, e) => leftButton &= e.Button != MouseButtons.Left;
            }
        }

        public bool IsKeyPressed(CONST_TV_KEY key)
        {
            return HeldKeys.Contains((int)key);
        }

        /// <summary>
        /// Only button 0, the left button, is tracked in this stub and any other index gives false,
        /// unlike Truevision3D, which also reports the other mouse buttons.
        /// </summary>
        public bool IsMouseButtonPressed(int button)
        {
            return button == 0 && leftButton;
        }

        /// <summary>The mouse's movement since the last call.</summary>
        public void GetMouseState(ref int x, ref int y)
        {
            x = movedX;
            y = movedY;
            movedX = movedY = 0;
        }

        /// <summary>The key presses (Pressed 1) and releases (Pressed 0) since the last call.</summary>
        public void GetKeyBuffer(TV_KEYDATA[] data, ref int count)
        {
            count = Math.Min(KeyBuffer.Count, data.Length);
            KeyBuffer.CopyTo(0, data, 0, count);
            KeyBuffer.Clear();
        }
    }
}

// Stand-in for Truevision3D 6.5 (MTV3D65): the engine draws each frame into a bitmap with
// System.Drawing and shows it in the window that it was initialised on.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MTV3D65
{
    public class TVEngine
    {
        private static readonly TimeSpan FramePeriod = TimeSpan.FromTicks(TimeSpan.TicksPerSecond / 60);
        private static readonly Stopwatch SincePresented = new Stopwatch();
        private static bool vsync;
        private static Bitmap buffer;

        internal static readonly List<string> SearchDirectories = new List<string>();
        internal static Control Window;
        internal static Graphics Frame;

        public void SetVSync(bool enable)
        {
            vsync = enable;
        }

        public void Init3DWindowed(IntPtr handle)
        {
            Window = Control.FromHandle(handle);
        }

        public void AddSearchDirectory(string directory)
        {
            SearchDirectories.Add(directory);
        }

        public TVViewport GetViewport()
        {
            return new TVViewport();
        }

        public void Clear()
        {
            var size = Window.ClientSize;
            if (buffer == null || buffer.Size != size)
            {
                ReleaseAll();
                buffer = new Bitmap(size.Width, size.Height);
                Frame = Graphics.FromImage(buffer);
            }
            Frame.Clear(Color.Black);
        }

        public void RenderToScreen()
        {
            using (var graphics = Window.CreateGraphics())
                graphics.DrawImageUnscaled(buffer, 0, 0);

            if (vsync)
            {
                var rest = FramePeriod - SincePresented.Elapsed;
                if (rest > TimeSpan.Zero)
                    Thread.Sleep(rest);
                SincePresented.Restart();
            }
        }

        public void ReleaseAll()
        {
            if (buffer == null)
                return;
            Frame.Dispose();
            buffer.Dispose();
            buffer = null;
        }

        public void SetAngleSystem(CONST_TV_ANGLE angleSystem)
        {
        }

        /// <summary>
        /// DisplayFPS does nothing in this stub, so no frame rate is ever drawn, unlike
        /// Truevision3D, which overlays the frame rate on the rendered image when it is enabled.
        /// </summary>
        public void DisplayFPS(bool display)
        {
        }

        public void SetWatermarkParameters(CONST_TV_WATERMARKPLACE place, float alpha)
        {
        }
    }

    public class TVViewport
    {
        public int GetWidth()
        {
            return TVEngine.Window.ClientSize.Width;
        }

        public int GetHeight()
        {
            return TVEngine.Window.ClientSize.Height;
        }
    }

    public class TVDeviceInfo
    {
        /// <summary>
        /// This stub always gives a fixed 16, unlike Truevision3D, which reports the limit of the
        /// actual graphics device.
        /// </summary>
        public int GetMaxAnisotropy()
        {
            return 16;
        }
    }
}

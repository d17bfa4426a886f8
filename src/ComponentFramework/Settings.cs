/*
 * Window handle, vertical sync flag and client size that Core.Start uses; WindowedForm finds the
 * form again from the handle and gives null when no control owns it.
 */
using System;
using System.Windows.Forms;

namespace ComponentFramework
{
    internal class Settings
    {
        public IntPtr WindowedHandle { get; set; }
        public bool VSync { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

        public Form WindowedForm
        {
            get { return (Form)Control.FromHandle(WindowedHandle); }
        }
    }
}

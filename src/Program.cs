/*
 * Shows the settings dialog and only continues if the user confirms with OK. It then creates the
 * game and a window, sets the chosen settings to use the window's handle with VSync on, and runs
 * the game with them.
 */
using System;
using System.Windows.Forms;
using ComponentFramework;
using TroubleInEuclidea.Forms;

namespace TroubleInEuclidea
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var settingsChooser = new SettingsChooser();
            if (settingsChooser.ShowDialog() == DialogResult.OK)
            {
                var settings = settingsChooser.ChosenSettings;

                var game = new TroubleInEuclidea();
                var form = new Window();
                settings.WindowedHandle = form.Handle;
                settings.VSync = true;
                game.Run(settings);
            }
        }
    }
}

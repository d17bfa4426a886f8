/*
 * A dialog that lists window sizes and turns the selected one into Settings; OK and Cancel close
 * it with their dialog result.
 */
using System.Windows.Forms;

namespace ComponentFramework
{
    /// <summary>
    /// Asks for the size of the game's window before the game starts.
    /// </summary>
    internal class SettingsChooser : Form
    {
        private readonly ListBox sizes = new ListBox { Dock = DockStyle.Fill };

        public SettingsChooser()
        {
            Text = "Trouble in Euclidea";
            sizes.Items.AddRange(new object[] { "800 x 600", "1024 x 768", "1280 x 720", "1280 x 1024", "1920 x 1080" });
            // Preselecting the first entry keeps SelectedItem set, so ChosenSettings has something
            // to parse.
            sizes.SelectedIndex = 0;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.AddRange(new Control[] { sizes, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public Settings ChosenSettings
        {
            get
            {
                // "1024 x 768" splits into "1024 " and " 768", and int.Parse accepts the
                // surrounding spaces, giving 1024 by 768; the handle and VSync stay unset.
                var size = ((string)sizes.SelectedItem).Split('x');
                return new Settings { Width = int.Parse(size[0]), Height = int.Parse(size[1]) };
            }
        }
    }
}

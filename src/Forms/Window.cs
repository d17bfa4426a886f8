using System.Windows.Forms;

namespace TroubleInEuclidea.Forms
{
    /// <summary>
    /// The window that the game is drawn in.
    /// </summary>
    internal class Window : Form
    {
        public Window()
        {
            // The caption shown on the window's title bar.
            Text = "Trouble in Euclidea";
        }
    }
}

/*
 * The game's core. Initialize sets up input, adds Content as a search directory, turns on
 * anisotropic texture filtering at the device's maximum level, hides the FPS display and the mouse
 * cursor, and sets the watermark parameters.
 */
using ComponentFramework;
using TroubleInEuclidea.Components;
using System.Windows.Forms;

namespace TroubleInEuclidea
{
    internal class TroubleInEuclidea : Core
    {
        protected override void Initialize()
        {
            InputEngine.Initialize(true, true);
            Engine.AddSearchDirectory("Content");
            // Enemy.Draw switches the texture filter to none before it renders enemies.
            Scene.SetTextureFilter(MTV3D65.CONST_TV_TEXTUREFILTER.TV_FILTER_ANISOTROPIC);
            Scene.SetMaxAnisotropy(DeviceInfo.GetMaxAnisotropy());
            Engine.DisplayFPS(false);
            Engine.SetWatermarkParameters(MTV3D65.CONST_TV_WATERMARKPLACE.TV_WM_TOPLEFT, 0.0f);
            Cursor.Hide();
        }
    }
}

/*
 * Adds a glow over the rendered frame. Initialize creates a half-scale floating-point render
 * surface and a glow effect bound to it. PreDraw updates the glow, and PostDraw turns texture
 * filtering off, copies the main buffer into the surface and then draws the glow.
 */
using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    internal class PostProcessing : Component
    {
        private TVRenderSurface glowRs;
        private TVGraphicEffect glowFx;

        public PostProcessing(ICore core) : base(core)
        {
        }

        public override void Initialize()
        {
            // Create a render surface at half scale
            glowRs = Scene.CreateRenderSurfaceEx(-1, -1,
                CONST_TV_RENDERSURFACEFORMAT.TV_RENDER32F, false, true, 0.5f);
            glowFx = new TVGraphicEffect();
            glowFx.InitGlowEffect(glowRs);
            glowFx.SetGlowParameters(new TV_COLOR(1, 1, 1, 1), 1.3f, 0.7f);
        }

        public override void PreDraw()
        {
            glowFx.UpdateGlow();
        }

        public override void PostDraw()
        {
            Scene.SetTextureFilter(CONST_TV_TEXTUREFILTER.TV_FILTER_NONE);
            glowRs.BltFromMainBuffer();
            glowFx.DrawGlow();
        }
    }
}

/*
 * Builds flat textured sprites. Each is a unit quad with additive alpha blending, centred so that
 * position and rotation act around its middle. Each call makes a new material tinted with the
 * given colour.
 */
using MTV3D65;

namespace TroubleInEuclidea.Structure
{
    static class SpriteFactory
    {
        private static readonly TVScene Scene = new TVScene();
        private static readonly TVTextureFactory TextureFactory = new TVTextureFactory();
        private static readonly TVMaterialFactory MaterialFactory = new TVMaterialFactory();

        public static TVMesh CreateSprite(string textureName)
        {
            // The default tint is opaque white.
            return CreateSprite(textureName, new TV_COLOR(1f, 1f, 1f, 1f));
        }

        public static TVMesh CreateSprite(string textureName, TV_COLOR color)
        {
            TVMesh mesh = Scene.CreateMeshBuilder();

            mesh.AddWall(TextureFactory.LoadTexture(textureName + ".dds", textureName), 0, 0, 1, 0, 1);
            // Moves the pivot to the quad's centre, so SetRotation spins it in place.
            mesh.SetMeshCenter(0.5f, 0.5f, 0);
            mesh.SetCullMode(CONST_TV_CULLING.TV_BACK_CULL);
            mesh.SetBlendingMode(CONST_TV_BLENDINGMODE.TV_BLEND_ADDALPHA);
            mesh.SetAlphaTest(false);
            mesh.SetLightingMode(CONST_TV_LIGHTINGMODE.TV_LIGHTING_NORMAL);

            // A fresh material for every sprite, so each sprite's tint is independent.
            int material = MaterialFactory.CreateMaterial();

            MaterialFactory.SetAmbient(material, color.r, color.g, color.b, color.a);
            MaterialFactory.SetDiffuse(material, color.r, color.g, color.b, color.a);
            MaterialFactory.SetEmissive(material, color.r, color.g, color.b, color.a);

            mesh.SetMaterial(material);

            return mesh;
        }
    }
}

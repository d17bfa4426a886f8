using ComponentFramework;
using ComponentFramework.Modules;
using MTV3D65;
using System.Collections.Generic;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    internal class Borders : Component
    {
        private const float CornerSize = 0.25f;

        public Borders(ICore core)
            : base(core)
        {}

        public override void Initialize()
        {
            var top = SpriteFactory.CreateSprite("contour", new TV_COLOR(CornerSize, 1.0f, CornerSize, 0.15f));
            top.SetPosition(-LevelState.Size.x / 2, 0, 0);
            top.SetScale(0.1f, LevelState.Size.y - 0.5f, 1);
            top.SetTextureModEnable(true);
            top.SetTextureModTranslationScale(0, 0, 0, 17.5f);
            meshes.Add(top);

            var left = top.Duplicate();
            left.SetPosition(LevelState.Size.x / 2, 0, 0);
            meshes.Add(left);

            var bottom = left.Duplicate();
            bottom.SetScale(0.1f, LevelState.Size.x - 0.5f, 1);
            bottom.SetTextureModTranslationScale(0, 0, 0, (17.5f / LevelState.Size.y) * LevelState.Size.x);
            bottom.SetRotation(0, 0, MathHelper.HalfPi);
            bottom.SetPosition(0, LevelState.Size.y / 2, 0);
            meshes.Add(bottom);

            var right = bottom.Duplicate();
            right.SetScale(0.1f, LevelState.Size.x - 1, 1);
            right.SetRotation(0, 0, -MathHelper.HalfPi);
            right.SetPosition(0, -LevelState.Size.y / 2, 0);
            meshes.Add(right);


            var topLeftCorner = SpriteFactory.CreateSprite("corner", new TV_COLOR(CornerSize, 1.0f, CornerSize, CornerSize));
            topLeftCorner.SetPosition(-LevelState.Size.x / 2, LevelState.Size.y / 2, 0);
            topLeftCorner.SetScale(0.375f, 0.375f, 1);
            meshes.Add(topLeftCorner);

            var bottomLeftCorner = topLeftCorner.Duplicate();
            bottomLeftCorner.SetPosition(-LevelState.Size.x / 2, -LevelState.Size.y / 2, 0);
            bottomLeftCorner.SetRotation(0, 0, MathHelper.HalfPi);
            meshes.Add(bottomLeftCorner);

            var topRightCorner = topLeftCorner.Duplicate();
            topRightCorner.SetPosition(LevelState.Size.x / 2, LevelState.Size.y / 2, 0);
            topRightCorner.SetRotation(0, 0, -MathHelper.HalfPi);
            meshes.Add(topRightCorner);

            var bottomRightCorner = topLeftCorner.Duplicate();
            bottomRightCorner.SetPosition(LevelState.Size.x / 2, -LevelState.Size.y / 2, 0);
            bottomRightCorner.SetRotation(0, 0, MathHelper.Pi);
            meshes.Add(bottomRightCorner);
        }
        
        public override void Draw()
        {
            foreach (var mesh in meshes)
            {
                mesh.Render();
            }
        }

        [ServiceDependency]
        public ILevelState LevelState { private get; set; }

        private readonly List<TVMesh> meshes = new List<TVMesh>();
    }
}

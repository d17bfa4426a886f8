/*
 * Builds a faint green frame around the playfield once and renders it every frame. Initialize
 * makes four edge strips and four corner sprites, each sized and placed from LevelState.Size so
 * the frame sits on the edges of a level centered at the origin. Most pieces are duplicates of an
 * earlier piece, so they keep its color, scale and texture settings unless these are set again.
 * Draw then renders the stored meshes in the order they were added.
 */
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
        /// <summary>
        /// Used as the red and blue channels of both colors, and as the alpha of the corner
        /// sprites.
        /// </summary>
        private const float Faint = 0.25f;

        public Borders(ICore core)
            : base(core)
        {}

        public override void Initialize()
        {
            // The left edge is a 0.1-wide strip as tall as the level minus 0.5, so 11.5 on a
            // 12-unit-high level.
            var left = SpriteFactory.CreateSprite("contour", new TV_COLOR(Faint, 1.0f, Faint, 0.15f));
            left.SetPosition(-LevelState.Size.x / 2, 0, 0);
            left.SetScale(0.1f, LevelState.Size.y - 0.5f, 1);
            left.SetTextureModEnable(true);
            // The horizontal edges derive their texture scale from this 17.5, so changing it
            // changes every edge.
            left.SetTextureModTranslationScale(0, 0, 0, 17.5f);
            meshes.Add(left);

            // The right edge keeps the left one's color, scale and texture settings and is only
            // moved.
            var right = left.Duplicate();
            right.SetPosition(LevelState.Size.x / 2, 0, 0);
            meshes.Add(right);

            var top = right.Duplicate();
            top.SetScale(0.1f, LevelState.Size.x - 0.5f, 1);
            // Keeps the texture repeating at the same rate per unit of length as the vertical
            // edges: on a 20x12 level this is 17.5 / 12 * 20, about 29.17.
            top.SetTextureModTranslationScale(0, 0, 0, (17.5f / LevelState.Size.y) * LevelState.Size.x);
            // A quarter turn lays the strip's long axis horizontally.
            top.SetRotation(0, 0, MathHelper.HalfPi);
            top.SetPosition(0, LevelState.Size.y / 2, 0);
            meshes.Add(top);

            var bottom = top.Duplicate();
            // The bottom keeps the top's texture scale but is 1 unit shorter than the level width,
            // where the top is 0.5 shorter.
            bottom.SetScale(0.1f, LevelState.Size.x - 1, 1);
            bottom.SetRotation(0, 0, -MathHelper.HalfPi);
            bottom.SetPosition(0, -LevelState.Size.y / 2, 0);
            meshes.Add(bottom);


            // The other corners copy this sprite's 0.375 scale and color; each copy only changes
            // its position and turns by a quarter or half turn so the same texture fits its
            // corner.
            var topLeftCorner = SpriteFactory.CreateSprite("corner", new TV_COLOR(Faint, 1.0f, Faint, Faint));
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
        
        /// <summary>
        /// Renders in insertion order: edges first, then corners.
        /// </summary>
        public override void Draw()
        {
            foreach (var mesh in meshes)
            {
                mesh.Render();
            }
        }

        [ServiceDependency]
        public ILevelState LevelState { private get; set; }

        /// <summary>
        /// Holds every piece of the frame; only Initialize fills it.
        /// </summary>
        private readonly List<TVMesh> meshes = new List<TVMesh>();
    }
}

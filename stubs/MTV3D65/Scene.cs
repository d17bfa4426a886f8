// Stand-in for Truevision3D 6.5 (MTV3D65): the scene, its meshes, materials and cameras.
// A mesh is drawn as its rectangle, filled with its material's colour, as camera 0 sees it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MTV3D65
{
    public class TVScene
    {
        internal static CONST_TV_TEXTUREFILTER TextureFilter;
        internal static int MaxAnisotropy;

        public void SetTextureFilter(CONST_TV_TEXTUREFILTER filter)
        {
            TextureFilter = filter;
        }

        public void SetMaxAnisotropy(int anisotropy)
        {
            MaxAnisotropy = anisotropy;
        }

        public TVMesh CreateMeshBuilder()
        {
            return new TVMesh();
        }

        public TVMiniMesh CreateMiniMesh(int count)
        {
            return new TVMiniMesh(count);
        }

        public TVParticleSystem CreateParticleSystem()
        {
            return new TVParticleSystem();
        }

        /// <summary>
        /// The depth buffer flags are ignored here; Truevision3D uses them to give the surface a
        /// depth buffer.
        /// </summary>
        public TVRenderSurface CreateRenderSurfaceEx(int width, int height,
            CONST_TV_RENDERSURFACEFORMAT format, bool depthBuffer, bool useMainBufferDepth, float scale)
        {
            return new TVRenderSurface(width, height, format, scale);
        }
    }

    public class TVMesh
    {
        private PointF[] wall = new PointF[0];
        private TV_3DVECTOR center;
        private TV_3DVECTOR scale = new TV_3DVECTOR(1, 1, 1);
        private TV_3DVECTOR position;
        private float rotation;
        private int texture;
        private int material;
        private bool destroyed;
        internal CONST_TV_CULLING CullMode;
        internal CONST_TV_BLENDINGMODE BlendingMode;
        internal CONST_TV_LIGHTINGMODE LightingMode;
        internal bool AlphaTest;
        internal bool TextureModEnabled;
        internal float[] TextureModTranslationScale;

        internal TVMesh()
        {
        }

        /// <summary>
        /// A wall from (x1, z1) to (x2, z2) on the ground, standing up along y; the game's walls
        /// lie on z = 0, so the wall is the rectangle from x1 to x2 and from 0 to the height.
        /// </summary>
        public void AddWall(int texture, float x1, float z1, float x2, float z2, float height)
        {
            this.texture = texture;
            wall = new[] { new PointF(x1, 0), new PointF(x2, 0), new PointF(x2, height), new PointF(x1, height) };
        }

        public void SetMeshCenter(float x, float y, float z)
        {
            center = new TV_3DVECTOR(x, y, z);
        }

        public void SetScale(float x, float y, float z)
        {
            scale = new TV_3DVECTOR(x, y, z);
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new TV_3DVECTOR(x, y, z);
        }

        /// <summary>
        /// Only the z angle is kept, and Draw treats it as radians; x and y are ignored, whereas
        /// Truevision3D rotates the mesh about all three axes.
        /// </summary>
        public void SetRotation(float x, float y, float z)
        {
            rotation = z;
        }

        public void SetTexture(int texture)
        {
            this.texture = texture;
        }

        public void SetMaterial(int material)
        {
            this.material = material;
        }

        public void SetCullMode(CONST_TV_CULLING cullMode)
        {
            CullMode = cullMode;
        }

        public void SetBlendingMode(CONST_TV_BLENDINGMODE blendingMode)
        {
            BlendingMode = blendingMode;
        }

        public void SetAlphaTest(bool enable)
        {
            AlphaTest = enable;
        }

        public void SetLightingMode(CONST_TV_LIGHTINGMODE lightingMode)
        {
            LightingMode = lightingMode;
        }

        public void SetTextureModEnable(bool enable)
        {
            TextureModEnabled = enable;
        }

        public void SetTextureModTranslationScale(float translationU, float translationV, float scaleU, float scaleV)
        {
            TextureModTranslationScale = new[] { translationU, translationV, scaleU, scaleV };
        }

        public TVMesh Duplicate()
        {
            return (TVMesh)MemberwiseClone();
        }

        /// <summary>
        /// Only marks the mesh so that Draw skips it; Truevision3D frees the mesh.
        /// </summary>
        public void Destroy()
        {
            destroyed = true;
        }

        public void Render()
        {
            // Draws with the material's diffuse colour only; the texture, blending, lighting and
            // alpha settings are stored but never used, while Truevision3D renders with them.
            Draw(position, rotation, TVGlobals.ToColor(TVMaterialFactory.Materials[material][1]));
        }

        internal void Draw(TV_3DVECTOR at, float angle, Color color)
        {
            var camera = TVCameraFactory.Main;
            // Clips only by the near and far planes of camera 0; points outside the field of view
            // are still drawn.
            if (destroyed || !camera.Sees(at.z))
                return;

            var cos = (float)Math.Cos(angle);
            var sin = (float)Math.Sin(angle);
            var corners = wall.Select(corner =>
            {
                var x = (corner.X - center.x) * scale.x;
                var y = (corner.Y - center.y) * scale.y;
                return camera.ToScreen(at.x + x * cos - y * sin, at.y + x * sin + y * cos, at.z);
            }).ToArray();

            using (var brush = new SolidBrush(color))
                TVEngine.Frame.FillPolygon(brush, corners);
        }
    }

    public class TVMiniMesh
    {
        private readonly TV_3DVECTOR[] positions;
        private readonly float[] rotations;
        private readonly bool[] enabled;
        private TVMesh mesh;
        private int color;
        private bool colorMode;

        internal TVMiniMesh(int count)
        {
            positions = new TV_3DVECTOR[count];
            rotations = new float[count];
            enabled = new bool[count];
        }

        public void CreateFromMesh(TVMesh mesh)
        {
            this.mesh = mesh;
        }

        public void SetColor(int color)
        {
            this.color = color;
        }

        public void SetColorMode(bool enable)
        {
            colorMode = enable;
        }

        public void EnableMiniMesh(int index, bool enable)
        {
            enabled[index] = enable;
        }

        public void SetPosition(float x, float y, float z, int index)
        {
            positions[index] = new TV_3DVECTOR(x, y, z);
        }

        /// <summary>
        /// Only the z angle is kept, as in TVMesh.SetRotation.
        /// </summary>
        public void SetRotation(float x, float y, float z, int index)
        {
            rotations[index] = z;
        }

        public TV_3DVECTOR GetPosition(int index)
        {
            return positions[index];
        }

        public void Render()
        {
            for (var i = 0; i < enabled.Length; i++)
            {
                if (enabled[i])
                    mesh.Draw(positions[i], rotations[i], colorMode ? Color.FromArgb(color) : Color.White);
            }
        }
    }

    public class TVMaterialFactory
    {
        /// <summary>Each material's ambient, diffuse and emissive colours.</summary>
        internal static readonly List<TV_COLOR[]> Materials = new List<TV_COLOR[]>();

        public int CreateMaterial()
        {
            Materials.Add(new TV_COLOR[3]);
            return Materials.Count - 1;
        }

        public void SetAmbient(int material, float r, float g, float b, float a)
        {
            Materials[material][0] = new TV_COLOR(r, g, b, a);
        }

        public void SetDiffuse(int material, float r, float g, float b, float a)
        {
            Materials[material][1] = new TV_COLOR(r, g, b, a);
        }

        public void SetEmissive(int material, float r, float g, float b, float a)
        {
            Materials[material][2] = new TV_COLOR(r, g, b, a);
        }
    }

    public class TVCameraFactory
    {
        private static readonly Dictionary<int, TVCamera> Cameras = new Dictionary<int, TVCamera>();

        internal static TVCamera Main
        {
            get { return new TVCameraFactory().GetCamera(0); }
        }

        public TVCamera GetCamera(int index)
        {
            TVCamera camera;
            if (!Cameras.TryGetValue(index, out camera))
                Cameras.Add(index, camera = new TVCamera());
            return camera;
        }
    }

    /// <summary>
    /// A camera looking along +z with y up, as the game sets it: its position, and its view
    /// frustum of a vertical field of view in degrees, far and near planes.
    /// </summary>
    public class TVCamera
    {
        private TV_3DVECTOR position;
        private float fieldOfView = 60;
        private float farPlane = 1000;
        private float nearPlane = 1;

        internal TVCamera()
        {
        }

        public void SetPosition(float x, float y, float z)
        {
            position = new TV_3DVECTOR(x, y, z);
        }

        public void SetViewFrustum(float fieldOfView, float farPlane, float nearPlane)
        {
            this.fieldOfView = fieldOfView;
            this.farPlane = farPlane;
            this.nearPlane = nearPlane;
        }

        internal bool Sees(float z)
        {
            var depth = z - position.z;
            return depth >= nearPlane && depth <= farPlane;
        }

        internal PointF ToScreen(float x, float y, float z)
        {
            var viewport = new TVViewport();
            var halfHeight = viewport.GetHeight() / 2f;
            var pixelsPerUnit = halfHeight / ((z - position.z) * (float)Math.Tan(fieldOfView * Math.PI / 360));
            return new PointF(viewport.GetWidth() / 2f + (x - position.x) * pixelsPerUnit,
                halfHeight - (y - position.y) * pixelsPerUnit);
        }
    }
}

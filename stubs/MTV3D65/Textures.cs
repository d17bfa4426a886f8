// Stand-in for Truevision3D 6.5 (MTV3D65): textures, colours and the immediate 2D drawing.
// The art is blank, so a texture is drawn as a box of its tint.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;

namespace MTV3D65
{
    public class TVTextureFactory
    {
        private static readonly Dictionary<string, int> Files = new Dictionary<string, int>();
        internal static readonly Dictionary<string, int> Names = new Dictionary<string, int>();

        public int LoadTexture(string file)
        {
            return LoadTexture(file, file);
        }

        public int LoadTexture(string file, string name)
        {
            int id;
            if (!Files.TryGetValue(file, out id))
            {
                if (!TVEngine.SearchDirectories.Any(directory => File.Exists(Path.Combine(directory, file))))
                    throw new FileNotFoundException("No search directory holds the texture " + file, file);
                id = Files.Count + 1;
                Files.Add(file, id);
            }
            Names[name] = id;
            return id;
        }
    }

    public class TVGlobals
    {
        public int GetTex(string name)
        {
            return TVTextureFactory.Names[name];
        }

        public int RGBA(float r, float g, float b, float a)
        {
            return ToColor(new TV_COLOR(r, g, b, a)).ToArgb();
        }

        internal static Color ToColor(TV_COLOR color)
        {
            return Color.FromArgb(ToByte(color.a), ToByte(color.r), ToByte(color.g), ToByte(color.b));
        }

        private static int ToByte(float channel)
        {
            return (int)(Math.Max(0, Math.Min(1, channel)) * 255);
        }
    }

    public class TVScreen2DImmediate
    {
        /// <summary>
        /// Does nothing in this stub, while in Truevision3D Action_Begin2D opens a batch of
        /// immediate 2D drawing that Action_End2D ends.
        /// </summary>
        public void Action_Begin2D()
        {
        }

        public void Action_End2D()
        {
        }

        public void Draw_FilledBox(float x1, float y1, float x2, float y2, int color)
        {
            using (var brush = new SolidBrush(Color.FromArgb(color)))
                TVEngine.Frame.FillRectangle(brush, x1, y1, x2 - x1 + 1, y2 - y1 + 1);
        }

        public void Draw_Texture(int texture, float x1, float y1, float x2, float y2, int color)
        {
            Draw_FilledBox(x1, y1, x2, y2, color);
        }
    }
}

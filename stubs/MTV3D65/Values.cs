// Stand-in for Truevision3D 6.5 (MTV3D65): the engine's value types and constants, with only
// the members that the game and its ComponentFramework use.
namespace MTV3D65
{
    public struct TV_2DVECTOR
    {
        public float x;
        public float y;

        public TV_2DVECTOR(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static TV_2DVECTOR operator +(TV_2DVECTOR a, TV_2DVECTOR b)
        {
            return new TV_2DVECTOR(a.x + b.x, a.y + b.y);
        }

        public static TV_2DVECTOR operator -(TV_2DVECTOR a, TV_2DVECTOR b)
        {
            return new TV_2DVECTOR(a.x - b.x, a.y - b.y);
        }

        public static TV_2DVECTOR operator *(TV_2DVECTOR vector, float factor)
        {
            return new TV_2DVECTOR(vector.x * factor, vector.y * factor);
        }

        public static TV_2DVECTOR operator *(float factor, TV_2DVECTOR vector)
        {
            return vector * factor;
        }

        public static TV_2DVECTOR operator /(TV_2DVECTOR vector, float divisor)
        {
            return new TV_2DVECTOR(vector.x / divisor, vector.y / divisor);
        }
    }

    public struct TV_3DVECTOR
    {
        public float x;
        public float y;
        public float z;

        public TV_3DVECTOR(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct TV_COLOR
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public TV_COLOR(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct TV_KEYDATA
    {
        public int Key;
        public int Pressed;
    }

    public struct TV_PARTICLE_KEYFRAME
    {
        public float fKey;
        public TV_COLOR cColor;
        public TV_3DVECTOR fSize;
        public TV_3DVECTOR vRotation;
    }

    /// <summary>
    /// The keys that the game reads; each has the value of its System.Windows.Forms.Keys code.
    /// </summary>
    public enum CONST_TV_KEY
    {
        TV_KEY_RETURN = 13,
        TV_KEY_ESCAPE = 27,
        TV_KEY_SPACE = 32,
        TV_KEY_A = 65,
        TV_KEY_D = 68,
        TV_KEY_S = 83,
        TV_KEY_W = 87
    }

    public enum CONST_TV_TEXTUREFILTER
    {
        TV_FILTER_NONE,
        TV_FILTER_NEAREST,
        TV_FILTER_ANISOTROPIC
    }

    public enum CONST_TV_WATERMARKPLACE
    {
        TV_WM_TOPLEFT
    }

    public enum CONST_TV_ANGLE
    {
        TV_ANGLE_RAD
    }

    public enum CONST_TV_CULLING
    {
        TV_BACK_CULL
    }

    public enum CONST_TV_LIGHTINGMODE
    {
        TV_LIGHTING_NORMAL
    }

    public enum CONST_TV_BLENDINGMODE
    {
        TV_BLEND_ALPHA,
        TV_BLEND_ADDALPHA
    }

    public enum CONST_TV_EMITTERTYPE
    {
        TV_EMITTER_POINTSPRITE,
        TV_EMITTER_BILLBOARD
    }

    public enum CONST_TV_PARTICLECHANGE
    {
        TV_CHANGE_ALPHA
    }

    public enum CONST_TV_EMITTERSHAPE
    {
        TV_EMITTERSHAPE_SPHERE
    }

    public enum CONST_TV_RENDERSURFACEFORMAT
    {
        TV_RENDER32F
    }
}

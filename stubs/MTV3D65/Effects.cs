// Stand-in for Truevision3D 6.5 (MTV3D65): particle systems, render surfaces and the glow
// effect keep what they are given and draw nothing.
using System.Collections.Generic;

namespace MTV3D65
{
    public class TVParticleSystem
    {
        private readonly List<Emitter> emitters = new List<Emitter>();

        internal TVParticleSystem()
        {
        }

        public int CreateEmitter(CONST_TV_EMITTERTYPE type, int count)
        {
            emitters.Add(new Emitter { Type = type, Count = count });
            return emitters.Count - 1;
        }

        public void SetPointSprite(int emitter, int texture, float size, bool scaling, float maximumSize)
        {
            emitters[emitter].Texture = texture;
            emitters[emitter].Size = size;
        }

        /// <summary>
        /// The height is dropped and only the width is kept as the size, whereas Truevision3D sizes
        /// billboards by both width and height.
        /// </summary>
        public void SetBillboard(int emitter, int texture, float width, float height)
        {
            emitters[emitter].Texture = texture;
            emitters[emitter].Size = width;
        }

        public void SetEmitterAlphaBlending(int emitter, CONST_TV_PARTICLECHANGE change, CONST_TV_BLENDINGMODE blending)
        {
            emitters[emitter].Change = change;
            emitters[emitter].Blending = blending;
        }

        public void SetEmitterAlphaTest(int emitter, bool enable)
        {
            emitters[emitter].AlphaTest = enable;
        }

        public void SetEmitterSpeed(int emitter, float speed)
        {
            emitters[emitter].Speed = speed;
        }

        public void SetEmitterPower(int emitter, float power, float lifetime)
        {
            emitters[emitter].Power = power;
            emitters[emitter].Lifetime = lifetime;
        }

        public void SetEmitterShape(int emitter, CONST_TV_EMITTERSHAPE shape)
        {
            emitters[emitter].Shape = shape;
        }

        public void SetEmitterSphereRadius(int emitter, float radius)
        {
            emitters[emitter].Radius = radius;
        }

        public void SetEmitterPosition(int emitter, TV_3DVECTOR position)
        {
            emitters[emitter].Position = position;
        }

        /// <summary>
        /// The enable flag is ignored, so the direction is stored even when disabled; in
        /// Truevision3D the flag turns directed emission on or off.
        /// </summary>
        public void SetEmitterDirection(int emitter, bool enable, TV_3DVECTOR direction, TV_3DVECTOR randomness)
        {
            emitters[emitter].Direction = direction;
            emitters[emitter].Randomness = randomness;
        }

        public void SetParticleDefaultColor(int emitter, TV_COLOR color)
        {
            emitters[emitter].Color = color;
        }

        /// <summary>
        /// Flags and count are ignored and the whole array is kept, while Truevision3D reads count
        /// key frames with those flags.
        /// </summary>
        public void SetParticleKeyFrames(int emitter, int flags, int count, TV_PARTICLE_KEYFRAME[] keyFrames)
        {
            emitters[emitter].KeyFrames = keyFrames;
        }

        public void Update()
        {
        }

        public void Render()
        {
        }

        public void Destroy()
        {
            emitters.Clear();
        }

        private class Emitter
        {
            public CONST_TV_EMITTERTYPE Type;
            public int Count;
            public int Texture;
            public float Size;
            public CONST_TV_PARTICLECHANGE Change;
            public CONST_TV_BLENDINGMODE Blending;
            public bool AlphaTest;
            public float Speed;
            public float Power;
            public float Lifetime;
            public CONST_TV_EMITTERSHAPE Shape;
            public float Radius;
            public TV_3DVECTOR Position;
            public TV_3DVECTOR Direction;
            public TV_3DVECTOR Randomness;
            public TV_COLOR Color;
            public TV_PARTICLE_KEYFRAME[] KeyFrames;
        }
    }

    public class TVRenderSurface
    {
        internal readonly int Width;
        internal readonly int Height;
        internal readonly CONST_TV_RENDERSURFACEFORMAT Format;
        internal readonly float Scale;

        internal TVRenderSurface(int width, int height, CONST_TV_RENDERSURFACEFORMAT format, float scale)
        {
            Width = width;
            Height = height;
            Format = format;
            Scale = scale;
        }

        public void BltFromMainBuffer()
        {
        }
    }

    public class TVGraphicEffect
    {
        internal TVRenderSurface GlowSurface;
        internal TV_COLOR GlowColor;
        internal float GlowIntensity;
        internal float GlowThreshold;

        public void InitGlowEffect(TVRenderSurface surface)
        {
            GlowSurface = surface;
        }

        public void SetGlowParameters(TV_COLOR color, float intensity, float threshold)
        {
            GlowColor = color;
            GlowIntensity = intensity;
            GlowThreshold = threshold;
        }

        public void UpdateGlow()
        {
        }

        public void DrawGlow()
        {
        }
    }
}

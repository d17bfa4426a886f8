/*
 * Extension and factory helpers for MTV3D65's TV_2DVECTOR and TV_3DVECTOR. The factory properties
 * build a new vector on each call. The clamp and bounds checks treat a single vector as a box
 * centered on the origin, which is how Enemy keeps ships inside half the level size.
 */
using MTV3D65;
using System;

namespace TroubleInEuclidea.Structure
{
    internal static class Vector2
    {
        public static TV_2DVECTOR One
        {
            get { return new TV_2DVECTOR(1.0f, 1.0f); }
        }

        public static TV_2DVECTOR Zero
        {
            get { return new TV_2DVECTOR(); }
        }

        public static TV_2DVECTOR UnitX
        {
            get { return new TV_2DVECTOR(1.0f, 0.0f); }
        }

        public static TV_2DVECTOR UnitY
        {
            get { return new TV_2DVECTOR(0.0f, 1.0f); }
        }

        /// <summary>
        /// Up and Down use y-down axes, unlike UnitY and DirectionExtensions.AsVector, where Up is
        /// +y.
        /// </summary>
        public static TV_2DVECTOR Up
        {
            get { return new TV_2DVECTOR(0.0f, -1.0f); }
        }

        public static TV_2DVECTOR Down
        {
            get { return new TV_2DVECTOR(0.0f, +1.0f); }
        }

        public static TV_2DVECTOR Left
        {
            get { return new TV_2DVECTOR(-1.0f, 0.0f); }
        }

        public static TV_2DVECTOR Right
        {
            get { return new TV_2DVECTOR(+1.0f, 0.0f); }
        }

        public static float Dot(this TV_2DVECTOR a, TV_2DVECTOR b)
        {
            return (a.x * b.x) + (a.y * b.y);
        }

        public static TV_2DVECTOR Normalize(this TV_2DVECTOR vector)
        {
            var length = vector.Length();
            // A zero vector normalizes to Zero instead of dividing by zero.
            return (length != 0) ? vector / length : Zero;
        }


        /// <summary>
        /// Multiplies each axis separately; BurstWave uses this to turn a sum of directions into a
        /// corner position.
        /// </summary>
        public static TV_2DVECTOR ComponentWiseProduct(this TV_2DVECTOR a, TV_2DVECTOR b)
        {
            return new TV_2DVECTOR(a.x * b.x, a.y * b.y);
        }
        
        public static float Length(this TV_2DVECTOR vector)
        {
            return (float)Math.Sqrt((vector.x * vector.x) + (vector.y * vector.y));
        }

        /// <summary>
        /// Limits each axis to [-b, b]: (12, -3) within (9.7, 5.55) becomes (9.7, -3).
        /// </summary>
        public static TV_2DVECTOR Clamp(this TV_2DVECTOR vector, TV_2DVECTOR reflectiveBound)
        {
            return Clamp(vector, -1.0f * reflectiveBound, reflectiveBound);
        }

        /// <summary>
        /// Limits each axis on its own, so this clamps to a box rather than limiting the length; if
        /// minimum is greater than maximum, maximum wins.
        /// </summary>
        public static TV_2DVECTOR Clamp(this TV_2DVECTOR vector, TV_2DVECTOR minimum, TV_2DVECTOR maximum)
        {
            return new TV_2DVECTOR(
                Math.Min(Math.Max(vector.x, minimum.x), maximum.x),
                Math.Min(Math.Max(vector.y, minimum.y), maximum.y));
        }

        /// <summary>
        /// Inclusive on all four sides, matching the range Clamp produces.
        /// </summary>
        public static bool IsInside(this TV_2DVECTOR vector, TV_2DVECTOR reflectiveBound)
        {
            return vector.x >= -reflectiveBound.x && vector.x <= reflectiveBound.x &&
                   vector.y >= -reflectiveBound.y && vector.y <= reflectiveBound.y;
        }

        /// <summary>
        /// Interpolates each axis with MathHelper.Lerp, without clamping the step.
        /// </summary>
        public static TV_2DVECTOR Lerp(this TV_2DVECTOR from, TV_2DVECTOR to, double step)
        {
            return new TV_2DVECTOR(
                MathHelper.Lerp(from.x, to.x, (float)step),
                MathHelper.Lerp(from.y, to.y, (float)step));
        }

        public static TV_2DVECTOR Abs(this TV_2DVECTOR vector)
        {
            return new TV_2DVECTOR(Math.Abs(vector.x), Math.Abs(vector.y));
        }

        /// <summary>
        /// Sets z to 0.
        /// </summary>
        public static TV_3DVECTOR ToVector3(this TV_2DVECTOR vector)
        {
            return new TV_3DVECTOR(vector.x, vector.y, 0.0f);
        }

        /// <summary>
        /// Drops z.
        /// </summary>
        public static TV_2DVECTOR ToVector2(this TV_3DVECTOR vector)
        {
            return new TV_2DVECTOR(vector.x, vector.y);
        }
    }
}

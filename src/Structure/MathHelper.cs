/*
 * Float helpers for angles and vectors, with all angles in radians. CurveAngle turns angles into
 * unit vectors and interpolates them with Slerp. Comparisons go through the AlmostEqual overloads,
 * which use the 0.001 Epsilon by default.
 */
using MTV3D65;
using System;

namespace TroubleInEuclidea.Structure
{
    internal static class MathHelper
    {
        public const float Epsilon = 0.001f;
        public const float Pi = (float)Math.PI;
        public const float HalfPi = (float)(Math.PI / 2);
        public const float TwoPi = (float)(Math.PI * 2);

        /// <summary>
        /// Gives the angle relative to facing right; a delta of (1, 1) gives -π/4.
        /// </summary>
        public static float LookAt(double deltaY, double deltaX)
        {
            return LookAt(deltaY, deltaX, Direction.Right);
        }

        public static float LookAt(double deltaY, double deltaX, Direction initialDirection)
        {
            // Subtracts the atan2 angle from the start direction's AsTheta, so with Right (0) a
            // delta of (0, 1) gives -π/2.
            return initialDirection.AsTheta() - (float)Math.Atan2(deltaY, deltaX);
        }

        /// <summary>
        /// A step of 0 or 1 and equal angles return at once. Otherwise the slerp takes the shorter
        /// way around the circle: from 3 to -3 it passes through π, and 0 to π/2 at step 0.5 gives
        /// π/4. The result lies in (-π, π].
        /// </summary>
        public static float CurveAngle(double from, double to, float step)
        {
            if (AlmostEqual(step, 0))
                return (float)from;

            if (AlmostEqual(from, to) || AlmostEqual(step, 1))
                return (float)to;

            var f = new TV_2DVECTOR((float)Math.Cos(from), (float)Math.Sin(from));
            var t = new TV_2DVECTOR((float)Math.Cos(to), (float)Math.Sin(to));
            var result = Slerp(f, t, step);

            return (float)Math.Atan2(result.y, result.x);
        }

        /// <summary>
        /// The tolerances are absolute and inclusive, and each component is checked separately.
        /// </summary>
        public static bool AlmostEqual(this TV_2DVECTOR a, TV_2DVECTOR b, double epsilon)
        {
            return (Math.Abs(a.x - b.x) <= epsilon && Math.Abs(a.y - b.y) <= epsilon);
        }

        public static bool AlmostEqual(this TV_2DVECTOR a, TV_2DVECTOR b, TV_2DVECTOR epsilon)
        {
            return (Math.Abs(a.x - b.x) <= epsilon.x && Math.Abs(a.y - b.y) <= epsilon.y);
        }

        public static bool AlmostEqual(this TV_2DVECTOR a, TV_2DVECTOR b)
        {
            return (Math.Abs(a.x - b.x) <= Epsilon && Math.Abs(a.y - b.y) <= Epsilon);
        }

        public static bool AlmostEqual(double a, double b, double epsilon)
        {
            return Math.Abs(a - b) <= epsilon;
        }

        public static bool AlmostEqual(double a, double b)
        {
            return Math.Abs(a - b) <= Epsilon;
        }

        /// <summary>
        /// Expects unit vectors, because the angle between them comes from the acos of their dot
        /// product.
        /// </summary>
        public static TV_2DVECTOR Slerp(TV_2DVECTOR from, TV_2DVECTOR to, float step)
        {
            if (AlmostEqual(step, 0))
                return from;

            if (AlmostEqual(step, 1))
                return to;

            var angle = Math.Acos(Vector2.Dot(from, to));

            // Nearly identical directions return to, which avoids dividing by a sine near zero.
            if (AlmostEqual(angle, 0))
                return to;

            var denominator = Math.Sin(angle);
            return (float)(Math.Sin((1 - step) * angle) / denominator) * from + (float)(Math.Sin(step * angle) / denominator) * to;
        }

        /// <summary>
        /// The result lies in [-π - ε, π - ε). For example, 4 becomes 4 - 2π, about -2.28, and π
        /// itself maps to about -π.
        /// </summary>
        public static float WrapAngle(float theta)
        {
            while (theta >= Pi - Epsilon)
                theta -= TwoPi;

            while (theta < -Pi - Epsilon)
                theta += TwoPi;

            return theta;
        }

        /// <summary>
        /// If minimum is greater than maximum, minimum wins because Max is applied last.
        /// </summary>
        public static float Clamp(float value, float minimum, float maximum)
        {
            return Math.Max(Math.Min(value, maximum), minimum);
        }

        /// <summary>
        /// The step is not clamped, so values outside 0 to 1 extrapolate beyond the endpoints.
        /// </summary>
        public static float Lerp(float from, float to, float step)
        {
            return ((to - from) * step) + from;
        }
    }
}

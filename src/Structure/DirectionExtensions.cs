/*
 * Conversions and rotations for the four cardinal directions. Each method switches over Up, Down,
 * Left and Right and throws InvalidOperationException for any other value. BurstWave resolves None
 * to a real direction before calling AsVector.
 */
using MTV3D65;
using System;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Structure
{
    internal static class DirectionExtensions
    {
        /// <summary>
        /// These angles follow the y-down convention of Vector2.Up, where Up is -π/2, whereas
        /// AsVector below maps Up to +y.
        /// </summary>
        public static float AsTheta(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return -MathHelper.HalfPi;
                case Direction.Down:
                    return MathHelper.HalfPi;
                case Direction.Left:
                    return MathHelper.Pi;
                case Direction.Right:
                    return 0;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns unit vectors with y pointing up; BurstWave sums these to pick a corner, so Up
        /// gives a positive y.
        /// </summary>
        public static TV_2DVECTOR AsVector(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return new TV_2DVECTOR(0, 1);
                case Direction.Down:
                    return new TV_2DVECTOR(0, -1);
                case Direction.Left:
                    return new TV_2DVECTOR(-1, 0);
                case Direction.Right:
                    return new TV_2DVECTOR(1, 0);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Steps one place along the cycle Up, Right, Down, Left, so applying it twice gives the
        /// same result as GetInverse; Left, for example, gives Up.
        /// </summary>
        public static Direction GetTangent(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return Direction.Right;
                case Direction.Down:
                    return Direction.Left;
                case Direction.Left:
                    return Direction.Up;
                case Direction.Right:
                    return Direction.Down;
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Returns the opposite direction; applying it twice returns the input.
        /// </summary>
        public static Direction GetInverse(this Direction direction)
        {
            switch (direction)
            {
                case Direction.Up:
                    return Direction.Down;
                case Direction.Down:
                    return Direction.Up;
                case Direction.Left:
                    return Direction.Right;
                case Direction.Right:
                    return Direction.Left;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}

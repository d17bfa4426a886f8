/*
 * Maps each EnemyType to its data for waves: its component class, the wave types it can appear in,
 * a maximum wave size, a relative occurrence weight and a spawn sound. Each lookup is a switch
 * that throws InvalidOperationException for any type it does not list. The sets of handled types
 * differ between methods. For example, Square has a class but no wave types, size, weight or
 * sound, while Circle has wave types but no class.
 */
using System;
using System.Collections.Generic;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;

namespace TroubleInEuclidea.Structure
{
    internal static class EnemyTypeExtensions
    {
        public static Type GetClass(this EnemyType enemyType)
        {
            // Returns the concrete Enemy subclass that WaveTypeExtensions.GetClass passes when
            // building a wave type.
            switch (enemyType)
            {
                case EnemyType.Octogon:
                    return typeof(OctogonEnemy);
                case EnemyType.Square:
                    return typeof(SquareEnemy);
                case EnemyType.Parallelogram:
                    return typeof(ParallelogramEnemy);
                case EnemyType.Triangle:
                    return typeof(TriangleEnemy);
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Lazily yields the wave types this enemy may appear in. Types not listed, such as Square,
        /// yield an empty sequence instead of throwing.
        /// </summary>
        public static IEnumerable<WaveType> GetSupportedWaveTypes(this EnemyType enemyType)
        {
            switch (enemyType)
            {
                case EnemyType.Parallelogram:
                    yield return WaveType.Burst;
                    yield return WaveType.Cluster;
                    yield return WaveType.Linear;
                    yield return WaveType.Random;
                    yield return WaveType.Square;
                    yield return WaveType.SynchronousBurst;
                    break;

                case EnemyType.Triangle:
                    yield return WaveType.Cluster;
                    yield return WaveType.Random;
                    yield return WaveType.Square;
                    break;

                case EnemyType.Circle:
                    yield return WaveType.Random;
                    break;

                // Octogons allow the same six wave types as parallelograms.
                case EnemyType.Octogon:
                    yield return WaveType.Burst;
                    yield return WaveType.Cluster;
                    yield return WaveType.Linear;
                    yield return WaveType.Random;
                    yield return WaveType.Square;
                    yield return WaveType.SynchronousBurst;
                    break;
            }
        }

        /// <summary>
        /// Suggests an appropriate maximum number of enemies of this type a single
        /// wave should via before another enemy type is swapped in.
        /// </summary>
        /// <param name="enemyType"></param>
        /// <returns></returns>
        public static int GetMaximumWaveSize(this EnemyType enemyType)
        {
            switch (enemyType)
            {
                case EnemyType.Triangle:
                    return 8;
                case EnemyType.Octogon:
                    return 6;
                case EnemyType.Parallelogram:
                    return 18;
                default:
                    throw new InvalidOperationException();
            }
        }

        public static double GetOccurence(this EnemyType enemyType)
        {
            // The three listed weights sum to 0.9 rather than 1.
            switch (enemyType)
            {
                // Very common right at the start
                case EnemyType.Parallelogram:
                    return 0.4;

                case EnemyType.Triangle:
                    return 0.30;

                case EnemyType.Octogon:
                    return 0.2;

                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Supplies the appropriate sound name to make when generating
        /// an enemy wave.
        /// </summary>
        /// <param name="enemyType">enemy type</param>
        /// <param name="waveType">wave type</param>
        /// <returns>sound name</returns>
        public static string GetSpawnSound(this EnemyType enemyType, WaveType waveType)
        {
            // Parallelogram and Triangle choose a sound by wave type: Linear, Square and
            // SynchronousBurst share one sound, and every other wave type uses another. Octogon
            // uses the same sound for all wave types.
            switch (enemyType)
            {
                case EnemyType.Parallelogram:
                    switch (waveType)
                    {
                        case WaveType.Linear:
                        case WaveType.Square:
                        case WaveType.SynchronousBurst:
                            return "buzz3";
                        default:
                            return "buzz2";
                    }

                case EnemyType.Triangle:
                    switch (waveType)
                    {
                        case WaveType.Linear:
                        case WaveType.Square:
                        case WaveType.SynchronousBurst:
                            return "buzz5";
                        default:
                            return "buzz9";
                    }

                case EnemyType.Octogon:
                    return "buzz4";

                default:
                    throw new InvalidOperationException();
            }
        }
    }
}

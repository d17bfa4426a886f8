/*
 * Maps each WaveType to its wave data: the generic wave class for a given enemy type, the wave
 * types that may run alongside it, a relative occurrence weight and a count multiplier. GetClass
 * combines this switch with EnemyTypeExtensions.GetClass. Both the wave type and the enemy type
 * must therefore be handled by their switches, or InvalidOperationException is thrown.
 */
using System;
using System.Collections.Generic;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Components.Waves;

namespace TroubleInEuclidea.Structure
{
    internal static class WaveTypeExtensions
    {
        public static Type GetClass(this WaveType waveType, EnemyType enemyType)
        {
            // Each case pairs a wave class with the enemy class from EnemyTypeExtensions.GetClass,
            // which throws for enemy types it does not list.
            switch (waveType)
            {
                case WaveType.Burst:
                    return ReflectionHelper.MakeGenericType<BurstWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                case WaveType.Cluster:
                    return ReflectionHelper.MakeGenericType<ClusterWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                case WaveType.Linear:
                    return ReflectionHelper.MakeGenericType<LinearWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                case WaveType.Random:
                    return ReflectionHelper.MakeGenericType<RandomWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                case WaveType.Square:
                    return ReflectionHelper.MakeGenericType<SquareWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                case WaveType.SynchronousBurst:
                    return ReflectionHelper.MakeGenericType<SynchronousBurstWave<Enemy>>(
                        new[] { enemyType.GetClass() });
                default:
                    throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// This is an iterator, so for a wave type not listed the switch yields nothing and the
        /// exception after it is thrown only when enumeration starts.
        /// </summary>
        public static IEnumerable<WaveType> GetSimultaneousWaves(this WaveType waveType)
        {
            switch (waveType)
            {
                // Burst waves pair with every wave type except the two burst kinds.
                case WaveType.Burst:
                case WaveType.SynchronousBurst:
                    yield return WaveType.Cluster;
                    yield return WaveType.Random;
                    yield return WaveType.Square;
                    yield return WaveType.Linear;
                    yield break;
                // Cluster and Random allow all six wave types, including themselves.
                case WaveType.Cluster:
                case WaveType.Random:
                    yield return WaveType.Cluster;
                    yield return WaveType.Random;
                    yield return WaveType.Square;
                    yield return WaveType.Linear;
                    yield return WaveType.SynchronousBurst;
                    yield return WaveType.Burst;
                    yield break;
                case WaveType.Linear:
                case WaveType.Square:
                    yield return WaveType.Burst;
                    yield return WaveType.Cluster;
                    yield return WaveType.Random;
                    yield break;
            }

            throw new InvalidOperationException();
        }

        public static double GetOccurence(this WaveType waveType)
        {
            // The six weights sum to 1.0: 0.25 + 0.20 + 0.175 + 0.15 + 0.125 + 0.10.
            switch (waveType)
            {
                case WaveType.Cluster:
                    return 0.25;
                case WaveType.Linear:
                    return 0.20;
                case WaveType.Burst:
                    return 0.175;
                case WaveType.Random:
                    return 0.15;
                case WaveType.Square:
                    return 0.125;
                case WaveType.SynchronousBurst:
                    return 0.10;
                default:
                    throw new InvalidOperationException();
            }
        }

        public static double GetWaveCountModifier(this WaveType waveType)
        {
            // Burst, Square and SynchronousBurst return 2.0, while Cluster, Linear and Random
            // return 1.0.
            switch (waveType)
            {
                case WaveType.Cluster:
                case WaveType.Linear:
                case WaveType.Random:
                    return 1.0;
                case WaveType.Burst:
                case WaveType.Square:
                    return 2.0;
                case WaveType.SynchronousBurst:
                    return 2.0;
                default:
                    throw new InvalidOperationException();
            }
        }
    }
}

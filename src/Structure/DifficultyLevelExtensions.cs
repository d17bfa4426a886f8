/*
 * Maps each difficulty level to the enemy types and wave types it may use, and to two tuning
 * numbers. The enemy and wave lists are cumulative: each check uses >=, so a level also gets
 * everything unlocked at levels with lower enum values. The two numeric lookups list each level
 * explicitly and throw for any other value.
 */
using System;
using System.Collections.Generic;

namespace TroubleInEuclidea.Structure
{
    internal static class DifficultyLevelExtensions
    {
        /// <summary>
        /// Amateur, for example, yields Parallelogram and Triangle; levels from Skilled up also get
        /// Octogon.
        /// </summary>
        public static IEnumerable<EnemyType> GetAvailableEnemies(this DifficultyLevel difficulty)
        {
            if (difficulty >= DifficultyLevel.Noob)
                yield return EnemyType.Parallelogram;

            if (difficulty >= DifficultyLevel.Amateur)
                yield return EnemyType.Triangle;

            if (difficulty >= DifficultyLevel.Skilled)
                yield return EnemyType.Octogon;
        }

        /// <summary>
        /// Results come in unlock order, with Random first and SynchronousBurst last, at Addict and
        /// above.
        /// </summary>
        public static IEnumerable<WaveType> GetAvailableWaves(this DifficultyLevel difficulty)
        {
            if (difficulty >= DifficultyLevel.Noob)
                yield return WaveType.Random;

            if (difficulty >= DifficultyLevel.Amateur)
            {
                yield return WaveType.Cluster;
                yield return WaveType.Linear;
            }

            if (difficulty >= DifficultyLevel.Skilled)
            {
                yield return WaveType.Burst;
                yield return WaveType.Square;
            }

            if (difficulty >= DifficultyLevel.Addict)
                yield return WaveType.SynchronousBurst;
        }

        /// <summary>
        /// Korean returns double.MaxValue, which is effectively unbounded; any value not listed
        /// throws InvalidOperationException.
        /// </summary>
        public static double GetDuration(this DifficultyLevel difficulty)
        {
            switch (difficulty)
            {
                case DifficultyLevel.Noob: return 15;
                case DifficultyLevel.Amateur: return 20;
                case DifficultyLevel.Skilled: return 25;
                case DifficultyLevel.Addict: return 30;
                case DifficultyLevel.Gentleman: return 30;
                case DifficultyLevel.Korean: return double.MaxValue;
                default: throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// The values are not monotonic: Skilled returns the same 2.5 as Noob, and Gentleman's 1.5
        /// is the lowest.
        /// </summary>
        public static double GetWaveFrequency(this DifficultyLevel difficulty)
        {
            switch (difficulty)
            {
                case DifficultyLevel.Noob: return 2.5;
                case DifficultyLevel.Amateur: return 2.0;
                case DifficultyLevel.Skilled: return 2.5;
                case DifficultyLevel.Addict: return 2.0;
                case DifficultyLevel.Gentleman: return 1.5;
                case DifficultyLevel.Korean: return 1.75;
                default: throw new InvalidOperationException();
            }
        }
    }
}

/*
 * Arranges enemies as a rectangle by loading four LinearWave components, one per direction. The
 * counts for each side come from the wave size and the level's aspect ratio. PlaceEnemies is
 * empty; placement is left to the four linear waves.
 */
using System;
using ComponentFramework;
using MTV3D65;
using TroubleInEuclidea.Components.Enemies;
using TroubleInEuclidea.Structure;

namespace TroubleInEuclidea.Components.Waves
{
    /// <summary>
    /// A square grid of enemies in the rectangular level.
    /// </summary>
    /// <typeparam name="T">Enemy type</typeparam>
    internal class SquareWave<T> : Wave<T> where T : Enemy
    {
        public SquareWave(ICore core)
            : base(core)
        {
        }

        protected override void CreateEnemies()
        {
            // Calculate an appropriately sized rectangle
            var halfWaveSize = WaveEnemies.Length / 4;
            var aspectRatio = LevelState.Size.x / LevelState.Size.y;
            var sideA = (int)Math.Round(halfWaveSize / aspectRatio);
            var sideB = (int)Math.Round(halfWaveSize * aspectRatio);

            // Draw 4 lines
            Core.LoadComponent(new LinearWave<T>(Core) {
                Direction = Direction.Down, Count = sideB });
            Core.LoadComponent(new LinearWave<T>(Core) {
                Direction = Direction.Up, Count = sideB });
            Core.LoadComponent(new LinearWave<T>(Core) {
                Direction = Direction.Left, Count = sideA });
            Core.LoadComponent(new LinearWave<T>(Core) {
                Direction = Direction.Right, Count = sideA });
        }

        protected override void PlaceEnemies()
        { }
    }
}

/*
 * Makes the camera trail the player. Each update scales the player's position down by 10 and eases
 * the camera a fixed fraction toward it, at a constant depth.
 */
using System;
using ComponentFramework.Modules;
using TroubleInEuclidea.Services;
using TroubleInEuclidea.Structure;
using MTV3D65;

namespace TroubleInEuclidea.Components
{
    [AutoLoad]
    class Camera : Component
    {
        [ServiceDependency]
        public IPlayerState PlayerState { private get; set; }

        private TVCamera camera;
        /// <summary>
        /// Smoothed camera target. It persists between updates so the camera lags behind the player
        /// instead of snapping to it.
        /// </summary>
        private TV_2DVECTOR currentPosition;

        public Camera(ComponentFramework.ICore core)
            : base(core)
        {
        }

        public override void Initialize()
        {
            // Set before any other camera work, so later angle values are read as radians.
            Core.Engine.SetAngleSystem(CONST_TV_ANGLE.TV_ANGLE_RAD);

            camera = CameraFactory.GetCamera(0);

            camera.SetViewFrustum(50.0f, 100, 0.01f);
        }

        public override void Update(TimeSpan elapsedTime)
        {
            // Player coordinates are divided by 10, so a player at (20, 10) gives a target of (2,
            // 1).
            TV_2DVECTOR v = PlayerState.Position / 10;
            // With factor 0.05, starting from (0, 0) toward (2, 1), one update moves the camera to
            // (0.1, 0.05).
            currentPosition = Vector2.Lerp(currentPosition, v, 0.05f);
            camera.SetPosition(currentPosition.x, currentPosition.y, -13.5f);
        }
    }
}

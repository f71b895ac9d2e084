/*
 * Fits the camera's viewport to the width-to-height ratio in GameManagerBasic.Get.GameScreenSet by
 * adding bars above and below or left and right. Awake stores the instance in the static Get
 * field, and Start applies the size once.
 */
using UnityEngine;

namespace GarriVel
{
    public class CameraManger : Statemachine
    {
        public static CameraManger Get;
        public Camera Camera;

        public virtual void SetScreenSize(bool Edit = false)
        {
            SetScreenSize(GameManagerBasic.Get.GameScreenSet.x, GameManagerBasic.Get.GameScreenSet.y);
        }

        public virtual void SetScreenSize(float w, float h)
        {
            if (Camera == null) return;
            Rect rect = Camera.rect;
            rect.x = 0;
            rect.y = 0;
            rect.width = 1;
            rect.height = 1;
            // The rect is reset to the full screen and assigned before Camera.aspect is read, so
            // the aspect is measured on the whole screen and not on a previous letterbox.
            Camera.rect = rect;
            float height = 2f * Camera.orthographicSize;
            // The height terms cancel, leaving the screen aspect divided by the target aspect.
            // Example: a 4:3 screen (1.333) with a 16:9 target (1.778) gives 0.75, so the viewport
            // keeps full width, takes 0.75 of the height and starts at y 0.125.
            float scaleheight = height * Camera.aspect / height / (w / h);
            float scalewidth = 1f / scaleheight;

            if (scaleheight < 1)
            {
                rect.height = scaleheight;
                rect.y = (1f - scaleheight) / 2;
            }
            else
            {
                rect.width = scalewidth;
                rect.x = (1f - scalewidth) / 2;
            }

            Camera.rect = rect;
        }

        private void Awake() => Get = this;
        private void Start()
        {
            SetScreenSize();
        }
    }
}

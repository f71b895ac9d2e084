/*
 * Camera manager for play that, in E_Initialize, records itself in its own static Get and makes
 * sure it drives a camera. It uses the assigned camera, else Camera.main, else a newly created
 * object tagged MainCamera.
 */
using GarriVel;
using UnityEngine;

namespace GarriVel
{
    public class InGameCamera : CameraManger
    {
        public static InGameCamera Get;
        public void E_Initialize(bool Edit = false)
        {
            Get = this;
            if (Camera == null)
            {
                if (Camera.main)
                {
                    Camera = Camera.main;
                }
                else
                {
                    var t = new GameObject("InGameCamera");
                    Camera = t.AddComponent<Camera>();
                    Camera.tag = "MainCamera";
                }
            }

            Camera.depth = 0;
            // 31 sets mask bits 0 to 4, so this camera renders only layers 0 through 4.
            Camera.cullingMask = 31;
        }
        private void Awake() => Get = this;
    }
}

/*
 * Sets up the interface camera and canvas. E_Initialize finds or creates a Canvas, gives it a
 * scaler and a raycaster, switches it to world space and attaches an orthographic camera that
 * draws only the UI layer. SetScreenSize then sets the scaler's reference resolution and the
 * camera's draw order. E_Initialize has to run first, because SetScreenSize reads the CanvasScaler
 * that E_Initialize adds.
 */
using UnityEngine;
using UnityEngine.UI;
namespace GarriVel
{
    public class UI_Camera : CameraManger
    {
        /// <summary>
        /// Static handle, set in both Awake and E_Initialize.
        /// </summary>
        public static UI_Camera Get;
        // Canvas
        public Canvas Canvas;

        public override void SetScreenSize(float w, float h)
        {
            base.SetScreenSize(w, h);
            // Without a canvas, only the base sizing runs.
            if (Canvas == null)
                return;
            var cs = Canvas.GetComponent<CanvasScaler>();
            cs.uiScaleMode = CanvasScaler.ScaleMode.ScaleWithScreenSize;
            Vector2 ww=new Vector2(w,h);
            // Sizes under 120 are treated as aspect units and multiplied by 120: w=16, h=9 gives a
            // reference resolution of 1920x1080, while 1280 stays 1280 and exactly 120 stays 120.
            if (ww.x/120 < 1)
                ww.x *= 120;
            if (ww.y/120 < 1)
                ww.y *= 120;
            cs.referenceResolution = ww;
            cs.screenMatchMode = CanvasScaler.ScreenMatchMode.Expand;
            cs.referencePixelsPerUnit = 100;
            // Clearing only depth at camera depth 1 draws the UI over whatever cameras with lower
            // depth rendered before it.
            Camera.clearFlags = CameraClearFlags.Depth;
            Camera.depth = 1;
            Camera.farClipPlane = 1000;
        }
        public void E_Initialize(bool Edit = false)
        {
            Get = this;
            // The first Canvas found in the scene is reused; a new one is made only when none
            // exists.
            if (FindObjectOfType<Canvas>())
                Canvas = FindObjectOfType<Canvas>();
            else
            {
                var ccg = new GameObject("Canvas");
                Canvas = ccg.AddComponent<Canvas>();
            }
            // The camera below culls everything except the UI layer, so the canvas has to sit on
            // that layer to be drawn.
            Canvas.gameObject.layer = LayerMask.NameToLayer("UI");
            Canvas.pixelPerfect = true;
            if (!Canvas.GetComponent<CanvasScaler>())
                Canvas.gameObject.AddComponent<CanvasScaler>();
            if(!Canvas.GetComponent<GraphicRaycaster>())
                Canvas.gameObject.AddComponent<GraphicRaycaster>();
            Canvas.renderMode = RenderMode.WorldSpace;
            // An existing world camera on the canvas is reused; a new camera object is created
            // only when both are missing.
            if (Camera == null)
            {
                if (Canvas.worldCamera == null)
                {
                    var aa = new GameObject("UI_Camera");
                    Camera = aa.AddComponent<Camera>();
                    Canvas.worldCamera = Camera;
                }
                Camera = Canvas.worldCamera;
            }
            // The camera becomes a child of the canvas, placed 100 units behind the canvas origin.
            Camera.transform.SetParent(Canvas.transform);
            var v=Vector3.zero;
            v.z = -100;
            Camera.transform.localPosition = v;
            Camera.transform.localScale = Vector3.one;
            Camera.orthographic = true;
            Camera.cullingMask = LayerMask.GetMask("UI");
        }
        private void Awake()
        {
            Get = this;
        }
    }
}

/*
 * Map page whose content area is dragged with the mouse. Each frame, when the pointer is not over
 * UI, the mouse's movement is added to ContentPosition while the left button is held. The movement
 * is dropped on the frame the button goes down. ContentPosition is then clamped to the area
 * limits, and ContentsArea eases toward it. Activating the page initializes the grid system.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class InGamePage : GarriVel.InGamePage
    {
        public Transform ContentsArea;
        public GridSystemManager gridSystem;
        bool ObjectSetState;
        public GameObject setObject;
        /// <summary>
        /// Stored as (min, max) in the content area's local units.
        /// </summary>
        Vector2 AreaMoveLimit_X = new Vector2(-5.8f, 5.8f);
        Vector2 AreaMoveLimit_Y = new Vector2(-2.6f, 3f);

        public Vector3 ContentPosition = Vector3.zero;
        float ContentMoveSpeed = 5f;
        Vector3 MoveDist = Vector3.zero;

        Vector3 PagePos = Vector3.zero;
        Vector3 _PagePos = Vector3.zero;

        /// <summary>
        /// Clamps each axis separately; for example (7, -3) becomes (5.8, -2.6).
        /// </summary>
        void ContentsMove(Vector3 MovePos)
        {
            Vector3 pos = MovePos;

            if (pos.x > AreaMoveLimit_X.y)
            {
                pos.x = AreaMoveLimit_X.y;
            }
            if (pos.x < AreaMoveLimit_X.x)
            {
                pos.x = AreaMoveLimit_X.x;
            }
            if (pos.y > AreaMoveLimit_Y.y)
            {
                pos.y = AreaMoveLimit_Y.y;
            }
            if (pos.y < AreaMoveLimit_Y.x)
            {
                pos.y = AreaMoveLimit_Y.x;
            }
            ContentPosition = pos;
        }

        public void PageUp()
        {
            PagePos = new Vector3(0, 8, 0);
        }

        public void PageInit()
        {
            PagePos = Vector3.zero;
        }
        protected override void aChange()
        {
            base.aChange();
            gridSystem.Initialize();
        }

        protected override void aProcess(float delta)
        {
            base.aProcess(delta);
            if (!PointAndClickGameManager.Get.Mouse.OnMouseOvect_InUI)
            {
                MoveDist = PointAndClickGameManager.Get.Mouse.MoveDist;
                if (Input.GetMouseButtonDown(0))
                {
                    // On the press frame the recorded movement is discarded, so the content does
                    // not jump by motion made before the drag began.
                    MoveDist = Vector3.zero;
                }
                if (Input.GetMouseButton(0))
                {
                    ContentPosition += MoveDist;
                }
            }

            if (ContentsArea)
            {
                ContentsMove(ContentPosition);
                // Moves a fraction delta*5 of the remaining gap each frame; at delta 0.02 that is
                // 10% of the way.
                ContentsArea.localPosition = Vector3.Lerp(ContentsArea.localPosition, ContentPosition, delta * ContentMoveSpeed);
            }
        }
    }
}

/*
 * Measures mouse movement between calls in UI-camera world units: each Process call records the
 * new position and sets MoveDist to its change from the previous call, so it should run once per
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    /// <summary>
    /// 마우스입력을 처리하는 클래스
    /// </summary>
    [System.Serializable]
    public class MouseUtilty
    {
        private Vector2 PreMousePos = Vector2.zero;
        public Vector2 MoveDist = Vector2.zero;


        /// <summary>
        /// 마우스가 UI 안에 있는가
        /// 참이면 우리가 일반적으로 생각하는 마우스의 어떠한 커서가 UI, 버튼에 올라가 있는 상태이며
        /// 거짓이면 UI를 누른것이 아닌 다른 곳을 누른 것이다.
        /// </summary>
        public bool OnMouseOvect_InUI
        {
            get
            {
                // Needs an EventSystem in the scene; with none, EventSystem.current is null and
                // this throws.
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject())
                {
                    return true;
                }

                return false;
            }
        }

        Vector2 NowMousePos
        {
            get
            {
                return UI_Camera.Get.Camera.ScreenToWorldPoint(Input.mousePosition);
            }
        }



        public void Process(float delta)
        {
            // Zero stands for no earlier sample, so the first call only records the position and
            // MoveDist keeps its last value.
            if (PreMousePos == Vector2.zero)
            {
                PreMousePos = NowMousePos;
            }
            else
            {
                MoveDist = NowMousePos - PreMousePos;
                PreMousePos = NowMousePos;
            }
        }


    }
}

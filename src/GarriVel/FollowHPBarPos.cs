/*
 * Converts a world position to screen pixels through the in-game camera, for placing health bars
 * over characters.
 */
using UnityEngine;

namespace GarriVel
{
    /// <summary>
    /// 체력바가 캐릭터 머리위에 따라다니는것을 구현한다
    /// </summary>
    public class FollowHPBarPos 
    {
        public static Vector2 GetPos(Vector3 TargetPos)
        {
            return InGameCamera.Get.Camera.WorldToScreenPoint(TargetPos);
        }
    }
}

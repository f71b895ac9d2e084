using UnityEngine;
using UnityEngine.UI;

/// ※ 각 씬 클래스에서 사용될 델리게이트를 선언

namespace GarriVel
{
    ///>>> 게임 내부에서만 사용하는 델리게이트는 public 으로 때려 넣으면 됨 <<<

    public delegate void Activate();
}

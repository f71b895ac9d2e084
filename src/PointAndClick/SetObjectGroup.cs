/*
 * Editor-creatable asset listing GridSystemManager objects as one group.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "SetObjectGroup", menuName = "ScriptableObject/SetObjectGroup")]
    public class SetObjectGroup : UnityEngine.ScriptableObject
    {
        public List<GridSystemManager> Objects;
    }
}

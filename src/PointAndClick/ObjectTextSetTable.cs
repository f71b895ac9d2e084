/*
 * Editor-creatable asset listing ObjectTextSet entries, each tying object data to its text codes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "ObjectTextSetTable", menuName = "ScriptableObject/ObjectTextSetTable")]
    public class ObjectTextSetTable : UnityEngine.ScriptableObject
    {
        public List<ObjectTextSet> objectTextSets = new List<ObjectTextSet>();
    }
}

/*
 * Editor-creatable asset that holds a plain list of ObjectData entries.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "ObjectTable", menuName = "ScriptableObject/ObjectTable")]
    public class ObjectTable : UnityEngine.ScriptableObject
    {
        public List<ObjectData> objectDatas = new List<ObjectData>();
    }
}

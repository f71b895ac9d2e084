/*
 * ScriptableObject wrapper around one ObjectStatusTable; Create calls the base Create with fixed
 * name and type strings and casts the result.
 */
using UnityEngine;
using GarriVel;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "ObjectStatusTableSc", menuName = "ScriptableObject/ObjectStatusTableSc")]
    public class ObjectStatusTableSc : ScriptableObjectBasic
    {
        public ObjectStatusTable ObjectStatusTable = new ObjectStatusTable();

        public static ObjectStatusTableSc Create()
        {
            return (ObjectStatusTableSc)Create("ObjectStatusTable", "BasicDataScriptableObject", false);
        }
    }
}

/*
 * Serializable link from an ObjectData to its name, info and text codes; info and text codes
 * default to 100 and 1000.
 */
using UnityEngine;
using System;

namespace PointAndClick
{
    [System.Serializable]
    public class ObjectTextSet 
    {
        public ObjectData ObjectData;
        public int NameCode;
        public int InfoCode = 100;
        public int TextCode = 1000;
    }
}

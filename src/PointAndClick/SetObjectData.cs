/*
 * Serializable placement record holding an object's data, a grid group (-1 by default) and a list
 * of grid cell indices.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace PointAndClick
{
    [System.Serializable]
    public class SetObjectData 
    {
        public ObjectData ObjectData;
        public int GridGroup = -1;
        public List<int> GridIndex = new List<int>();
    }
}

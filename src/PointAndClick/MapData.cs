/*
 * Keeps a map's placed objects as a list of SetTile entries with tile index and size.
 */
using GarriVel;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using PointAndClick;

namespace PointAndClick
{
    [Serializable]
    public class MapData 
    {
        public List<SetTile> objectDatas = new List<SetTile>();
    }
}

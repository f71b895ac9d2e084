/*
 * Serializable record of one placed object: its tile table index, the min-corner cell it is drawn
 * from, and its width and height in cells, 1 by 1 by default.
 */
using UnityEngine.Tilemaps;
using System;
using UnityEngine;

namespace PointAndClick
{
    [Serializable]
    public class SetTile
    {
        public int TileIndex = 0;
        public int PosX;
        public int PosY;

        public float CorrectionValue = 1;
        public int SizeX =1;
        public int SizeY =1;
        public SetTile() { }
        /// <summary>
        /// Copies index, position and size, while CorrectionValue keeps its default of 1.
        /// </summary>
        public SetTile(SetTile a)
        {
            TileIndex = a.TileIndex;
            PosX = a.PosX;
            PosY = a.PosY;
            SizeX = a.SizeX;
            SizeY = a.SizeY;
        }
    }
    [Serializable]
    public class SetTileDataTable
    {
        
    }
}

/*
 * Asset holding the tiles that objects are drawn with, looked up by SetTile.TileIndex.
 */
using UnityEngine;
using UnityEngine.Tilemaps;


namespace PointAndClick
{
    [CreateAssetMenu(fileName = "SetTileTable", menuName = "ScriptableObject/SetTileTable")]
    public class SetTileTable : ScriptableObject
    {
        /// <summary>
        /// Sized to 1000 slots by default.
        /// </summary>
        public TileBase[] TileBases = new TileBase[1000];

    }
}

/*
 * Stand-in for Unity: UnityEngine.Tilemaps. A Tilemap maps cells to tiles with a cell size of 1,
 * placed through its transform; a Tile hands out its sprite through GetTileData.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Tilemaps
{
    public struct TileData
    {
        public Sprite sprite;
    }

    public class ITilemap { }

    public abstract class TileBase : ScriptableObject
    {
        public virtual void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) { }
    }

    public class Tile : TileBase
    {
        public Sprite sprite;
        /// <summary>
        /// Only the sprite is filled in; Unity's Tile also sets the color, transform, flags and
        /// collider type.
        /// </summary>
        public override void GetTileData(Vector3Int position, ITilemap tilemap, ref TileData tileData) => tileData.sprite = sprite;
    }

    public class Tilemap : Behaviour
    {
        internal Dictionary<Vector3Int, TileBase> m_Tiles = new Dictionary<Vector3Int, TileBase>();
        public Color color = Color.white;

        public void SetTile(Vector3Int position, TileBase tile)
        {
            if (tile == null)
                m_Tiles.Remove(position);
            else
                m_Tiles[position] = tile;
        }
        public void SetTiles(Vector3Int[] positionArray, TileBase[] tileArray)
        {
            for (int i = 0; i < positionArray.Length; i++)
                SetTile(positionArray[i], tileArray[i]);
        }
        public bool HasTile(Vector3Int position) => m_Tiles.ContainsKey(position);
        public TileBase GetTile(Vector3Int position) => m_Tiles.TryGetValue(position, out var t) ? t : null;
        public void ClearAllTiles() => m_Tiles.Clear();
        /// <summary>
        /// Does nothing here; Unity redraws every tile.
        /// </summary>
        public void RefreshAllTiles() { }

        public Vector3Int WorldToCell(Vector3 worldPosition)
        {
            var p = transform.position;
            var s = transform.lossyScale;
            return new Vector3Int((int)System.MathF.Floor((worldPosition.x - p.x) / s.x), (int)System.MathF.Floor((worldPosition.y - p.y) / s.y), (int)System.MathF.Floor((worldPosition.z - p.z) / s.z));
        }
        public Vector3 CellToWorld(Vector3Int cellPosition) => transform.position + Vector3.Scale(transform.lossyScale, cellPosition);

        internal override void CopyFrom(Component source) => m_Tiles = new Dictionary<Vector3Int, TileBase>(((Tilemap)source).m_Tiles);
    }
}

/*
 * Collects the MapGrid components of its children, links each one back to this group, gives it its
 * sibling index as GridID and renames it to its position. The list is rebuilt only when its count
 * differs from the child count. It is checked on Start and on every read of mapGrids, so cells
 * added later are picked up on the next read.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class MapGridGroup : MonoBehaviour
    {
        public int GridGroupID;
        List<MapGrid> _mapGrids = new List<MapGrid>();

        /// <summary>
        /// Uses the cached list directly, so it reaches only the cells already collected by
        /// Initialize.
        /// </summary>
        public void GridAlphaSet(float alpha)
        {
            for (int i = 0; i < _mapGrids.Count; i++)
            {
                _mapGrids[i].GridAlpha = alpha;
            }
        }

        public List<MapGrid> mapGrids
        {
            get
            {
                Initialize();
                return _mapGrids;
            }
        }

        public bool InitializeComplate;
        public void Initialize()
        {
            // A rebuild happens only on a count mismatch; reordering children without changing
            // their number keeps the old list.
            if (_mapGrids.Count != transform.childCount)
            {
                _mapGrids = new List<MapGrid>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    MapGrid mapGrid = transform.GetChild(i).GetComponent<MapGrid>();
                    _mapGrids.Add(mapGrid);
                    mapGrid.GridGroup = this;
                    // Equals i here, since GetChild(i) has sibling index i.
                    mapGrid.GridID = mapGrid.transform.GetSiblingIndex();
                    mapGrid.name = i.ToString();
                }
                InitializeComplate = true;
            }
        }

        private void Start()
        {
            Initialize();
        }
    }
}

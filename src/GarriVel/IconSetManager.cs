/*
 * Maps integer icon codes to sprites and shows them on UI or world objects. IconDataTable is an
 * asset that holds code/sprite pairs and builds a lookup dictionary from them the first time it is
 * needed. IconElements looks up a code through the IconSetManager.Get singleton, which is set in
 * Awake, so IconNumber only works after that Awake has run. Initialize then copies the found
 * sprite into an Image and/or SpriteRenderer on the same object. When no icon matches, it hides
 * the Image.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace GarriVel
{
    [System.Serializable]
    public class IconData
    {
        public int Code;
        public Sprite Sprite;
    }
    [CreateAssetMenu(fileName = "IconDataTable", menuName = "ScriptableObject/IconDataTable")]
    public class IconDataTable : ScriptableObject
    {
        public List<IconData> Datas = new List<IconData>();
        
        /// <summary>
        /// Lazy cache built from Datas. It is rebuilt whenever it is null or empty, so an empty
        /// Datas list is rescanned on every read of PickingTable.
        /// </summary>
        private Dictionary<int,IconData> _PickingTable;
        public Dictionary<int, IconData> PickingTable
        {
            get
            {
                if (_PickingTable == null)
                {
                    PickingInitialize();
                }
                else if (_PickingTable.Count == 0)
                {
                    PickingInitialize();
                }
                return _PickingTable;
            }
        }
        /// <summary>
        /// Later entries override earlier ones with the same code. For example, codes 3, 7, 3 give
        /// two keys, and key 3 maps to the third entry.
        /// </summary>
        void PickingInitialize()
        {
            _PickingTable = new Dictionary<int, IconData>();
            for (int a = 0; a < Datas.Count; a++)
            {
                if (!_PickingTable.ContainsKey(Datas[a].Code))
                {
                    _PickingTable.Add(Datas[a].Code, Datas[a]);
                }
                else
                {
                    _PickingTable[Datas[a].Code] = Datas[a];
                }
            }
        }
    }
    public class IconElements : MonoBehaviour
    {
        public IconData IconData;
        /// <summary>
        /// Returns the Image on this object, or null when the object has none. SpriteRenderer below
        /// works the same way.
        /// </summary>
        Image Image{
            get
            {
                if(GetComponent<Image>())
                {
                    return GetComponent<Image>();
                }
                return null;
            }
        }
        SpriteRenderer SpriteRenderer
        {
            get
            {
                if (GetComponent<SpriteRenderer>())
                {
                    return GetComponent<SpriteRenderer>();
                }
                return null;
            }
        }
        /// <summary>
        /// Write-only. A code missing from the table sets IconData to null, and Initialize then
        /// treats that as "no icon".
        /// </summary>
        public int IconNumber
        {
            set
            {
                if(IconSetManager.Get.IconDataTable.PickingTable.ContainsKey(value))
                {
                    IconData = IconSetManager.Get.IconDataTable.PickingTable[value];
                }
                else
                {
                    IconData = null;
                }

            }
        }

        /// <summary>
        /// Call this after IconData or IconNumber changes, because neither setter updates the
        /// visuals by itself.
        /// </summary>
        public void Initialize()
        {
            if(IconData != null)
            {
                if(Image != null)
                {
                    // Restores full opacity, undoing the clear colour applied when an earlier
                    // lookup found no icon.
                    Image.color = Color.white;
                    Image.sprite = IconData.Sprite;
                }
                if(SpriteRenderer != null)
                {
                    SpriteRenderer.sprite = IconData.Sprite;
                }
            }
            else
            {
                if (Image != null)
                {
                    // Only the Image is hidden. A SpriteRenderer keeps whatever sprite it last
                    // had.
                    Image.color = Color.clear;
                }
            }
        }
    }

    public class IconSetManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so with several managers the last one to wake wins.
        /// </summary>
        public static IconSetManager Get;
        public IconDataTable IconDataTable;
        void Awake()
        {
            Get = this;
        }
        // Start is called before the first frame update
        void Start()
        {

        }
    }
}

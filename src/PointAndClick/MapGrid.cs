/*
 * Grid cell image that is red on a frame when Activate was set since the last Update, and
 * otherwise white with alpha GridAlpha. Update clears Activate, so it must be set every frame to
 * stay red.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class MapGrid : MonoBehaviour
    {
        public MapGridGroup GridGroup;
        public int GridID;
        public bool Activate;
        public float GridAlpha;
        public GridSystemManager SetObject;

        private void Update()
        {
            Color c = Color.white;
            c.a = GridAlpha;
            // Red is fully opaque and ignores GridAlpha.
            if(Activate)
                c = Color.red;
            GetComponent<Image>().color = c;
            Activate = false;
        }
    }
}

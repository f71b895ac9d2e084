/***
 *
 *   Panel Casual Game
 *
 *      OnEnable: Enable Managed UI Elements
 *      OnDisable: Disable Managed UI Elements
 * 
 ***/
using UnityEngine;

namespace BrataVex.CasualGame
{
    /// <summary>
    /// Mirrors its own active state onto otherPanels: enabling this component activates every
    /// listed object and disabling it deactivates them; each array element must be assigned.
    /// </summary>
    public class PanelCasualGame : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] otherPanels;

        public void OnEnable()
        {
            for (int i = 0; i < this.otherPanels.Length; i++)
            {
                otherPanels[i].gameObject.SetActive(true);
            }
        }
        public void OnDisable()
        {
            for (int i = 0; i < this.otherPanels.Length; i++)
            {
                otherPanels[i].gameObject.SetActive(false);
            }
        }
    }
}

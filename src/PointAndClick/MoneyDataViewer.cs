/*
 * Component that exposes, through its InGameUIPage, the player's current money from PAC_InGame and
 * the text elements beneath it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GarriVel;

namespace PointAndClick
{
    public class MoneyDataViewer : MonoBehaviour
    {
        public InGameUIPage InGameUIPage;
        #region Property
        PAC_InGame PAC_InGame => InGameUIPage.PAC_InGame;
        public TotalMoney PlayerMoney => PAC_InGame.Player_NowMoney;
        /// <summary>
        /// Searches the children again on every access.
        /// </summary>
        public TextSetElements[] MoneyTexts => GetComponentsInChildren<TextSetElements>();
        #endregion
        public void ViewDataRefresh()
        {
        }
    }
}

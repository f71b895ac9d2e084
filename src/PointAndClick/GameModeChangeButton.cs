/*
 * Button that, after the base click handling, writes its GameMode into PAC_InGame.myGameMode;
 * subclasses override only GameMode, which defaults to CLICKER.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class GameModeChangeButton : InGamePageButtons
    {
        protected virtual PAC_InGame.GAMEMODE GameMode => PAC_InGame.GAMEMODE.CLICKER;

        public override void Click(PointerEventData eventData)
        {
            base.Click(eventData);
            PAC_InGame.myGameMode = GameMode;
        }
    }
}

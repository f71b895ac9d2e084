/*
 * Mode button whose click switches the game mode to SET.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class SetModeChange : GameModeChangeButton
    {
        protected override PAC_InGame.GAMEMODE GameMode => PAC_InGame.GAMEMODE.SET;
    }
}

/*
 * Mode button whose click switches the game mode to UPGRADE.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class UpgradeModeChange : GameModeChangeButton
    {
        protected override PAC_InGame.GAMEMODE GameMode => PAC_InGame.GAMEMODE.UPGRADE;
    }
}

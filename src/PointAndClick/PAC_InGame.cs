/*
 * Tracks the in-game screen's mode and lays out the UI for it. Assigning a new value to myGameMode
 * stores it, runs that mode's handler to position the page and menus, then moves the clicker-mode
 * button; assigning the current value does nothing. SetObject links in the GridSystemManager.
 * Setting one while in SET moves to SETTING, and clearing it while in SETTING moves back to SET.
 * aProcess asks the game manager for ObjectCall once, on the first processed frame.
 */
using System.Collections.Generic;
using UnityEngine;
using GarriVel;


namespace PointAndClick
{

    public class PAC_InGame : InGamePageManager
    {
        public enum GAMEMODE
        {
            CLICKER,
            UPGRADE,
            SET,
            SETTING,
            OPTION
        }
        public InGameUIPage InGameUIPage => (InGameUIPage)UI_Page;

        public SetObjectGroup Plants;
        public SetObjectGroup Animal;
        public SetObjectGroup Decoration;
        public SetObjectGroup Terrain;

        


        public TotalMoney Player_NowMoney 
        {
            get => PointAndClickGameManager.Get.PlayerMoney;
            set => PointAndClickGameManager.Get.PlayerMoney = value;
        }

        public bool SaveMapCall;
        private GAMEMODE _myGameMode;
        public GAMEMODE myGameMode
        {
            get => _myGameMode;
            set => GameModeChange(value);
        }


        private void GameModeChange(GAMEMODE g)
        {
            // Repeating the current mode is ignored, so a handler never reruns for the mode it is
            // already in.
            if (g == myGameMode)
            {
                return;
            }
            _myGameMode = g;
            _GameModeChange();
        }
        private void _GameModeChange()
        {
            
            switch (myGameMode)
            {
                case GAMEMODE.CLICKER:
                    ClickerMode();
                    break;
                case GAMEMODE.UPGRADE:
                    UpGradeMode();
                    break;
                case GAMEMODE.SET:
                    SetMode();
                    break;
                case GAMEMODE.SETTING:
                    SettingMode();
                    break;
                case GAMEMODE.OPTION:
                    OptionMode();
                    break;
            }
            // Runs after the mode handler for every mode, including OPTION, whose case leaves the
            // button where it is.
            ClickerModeButtonPos(myGameMode);
        }
        /// <summary>
        /// In CLICKER the button is parented to the UI page and parked at 9999 in each axis, far
        /// from view. In UPGRADE, SET and SETTING it becomes a child of the active menu button,
        /// with anchors from 0 to 1 and zero size delta, so it fills that button.
        /// </summary>
        private void ClickerModeButtonPos(GAMEMODE g)
        {
            switch (g)
            {
                case GAMEMODE.CLICKER:
                    ((InGamePage)InGamePage).PageInit();
                    InGameUIPage.ClickerModeButton.transform.SetParent(InGameUIPage.transform);
                    InGameUIPage.ClickerModeButton.transform.position = new Vector3(9999, 9999, 9999);
                    break;
                case GAMEMODE.UPGRADE:
                    ((InGamePage)InGamePage).PageUp();
                    InGameUIPage.ClickerModeButton.transform.SetParent(InGameUIPage.UpGradeMenuButton.transform);
                    InGameUIPage.ClickerModeButton.transform.localPosition = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMin = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMax = Vector3.one;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().sizeDelta = Vector3.zero;
                    break;
                case GAMEMODE.SET:
                    ((InGamePage)InGamePage).PageUp();
                    InGameUIPage.ClickerModeButton.transform.SetParent(InGameUIPage.SetMenuButton.transform);
                    InGameUIPage.ClickerModeButton.transform.localPosition = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMin = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMax = Vector3.one;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().sizeDelta = Vector3.zero;
                    break;
                // SETTING reuses the SET menu button, so the button stays in the same spot while
                // an object is being placed.
                case GAMEMODE.SETTING:
                    ((InGamePage)InGamePage).PageUp();
                    InGameUIPage.ClickerModeButton.transform.SetParent(InGameUIPage.SetMenuButton.transform);
                    InGameUIPage.ClickerModeButton.transform.localPosition = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMin = Vector3.zero;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().anchorMax = Vector3.one;
                    InGameUIPage.ClickerModeButton.GetComponent<RectTransform>().sizeDelta = Vector3.zero;
                    break;
                case GAMEMODE.OPTION:
                    break;
            }
        }
        public void ClickerMode()
        {
            InGameUIPage.TargetPos = new Vector2(0,0);
        }

        private void UpGradeMode()
        {
            // Raises the page by the down menu's height and shows the down menu for the current
            // mode.
            InGameUIPage.TargetPos = new Vector2(0, InGameUIPage.DownMenu.sizeDelta.y);
            InGameUIPage.DownMenuActivate(myGameMode);
        }

        private void SetMode()
        {
            InGameUIPage.TargetPos = new Vector2(0, InGameUIPage.DownMenu.sizeDelta.y);
            InGameUIPage.DownMenuActivate(myGameMode);

        }

        private GridSystemManager _SetObject;
        public GridSystemManager SetObject
        {
            get => _SetObject;
            set
            {
                _SetObject = value;

                // Only SET and SETTING react; in any other mode the reference is stored with no
                // mode change.
                if (_SetObject == null)
                {
                    if (myGameMode == GAMEMODE.SETTING) myGameMode = GAMEMODE.SET;
                }
                else
                {
                    if (myGameMode == GAMEMODE.SET) myGameMode = GAMEMODE.SETTING;
                }
            }
        }
        
        public List<MapGridGroup> MapGridGroups => InGameUIPage.GridGroups;
        protected override void aChange()
        {
            base.aChange();
        }
        /// <summary>
        /// SaveMapCall latches on the first frame, so ObjectCall runs once unless SaveMapCall is
        /// set false again.
        /// </summary>
        protected override void aProcess(float delta)
        {
            base.aProcess(delta);
            if(!SaveMapCall)
            {
                SaveMapCall = true;
                PointAndClickGameManager.Get.ObjectCall();
            }
        }

        /// <summary>
        /// Zeroes the placement and size of the UI layout and the map viewport, then makes every
        /// map grid group half transparent. TargetPos is left as SET set it.
        /// </summary>
        private void SettingMode()
        {
            InGameUIPage.UI_Layout.anchoredPosition = Vector2.zero;
            InGameUIPage.MapViewPort.anchoredPosition = Vector2.zero;
            InGameUIPage.MapViewPort.sizeDelta = Vector3.zero;
            InGameUIPage.UI_Layout.anchoredPosition = Vector2.zero;
            for (int i=0;i < MapGridGroups.Count; i++)
            {
                MapGridGroups[i].GridAlphaSet(0.5f);
            }

        }
        
        private void OptionMode()
        {

        }
    }
}

/*
 * Heads-up page of the in-game scene. It registers the mode and option buttons and opens popups by
 * setting SelectPop: 1 for options, 2 for the money viewer, 3 for object status. It swaps the
 * bottom menu between set and upgrade by instantiating prefabs into DownMenuContents. Each frame
 * it slides UI_Layout toward TargetPos. On activation it hides the background, hooks the money
 * button, refreshes the money list, switches PAC_InGame to clicker mode and closes the status
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.Events;
using GarriVel;

namespace PointAndClick
{
    public class InGameUIPage : GarriVel.InGameUIPage
    {
        public BasicButton MoneyDataViewerPopButton;

        public RectTransform UI_Layout;
        public RectTransform DownMenu, MapViewPort;
        public Transform SetField;
        public Transform SettingField;


        public ClickerModeButton ClickerModeButton;
        public GameModeChangeButton SetMenuButton;
        public GameModeChangeButton UpGradeMenuButton;
        public OptionPopButton OptionPopButton;
        public Transform DownMenuContents;
        public Vector2 TargetPos = Vector2.zero;
        float UI_MoveSpeed = 5f;

        public DownMenu PreSetMenu;
        public DownMenu PreUpgradeMenu;
        public List<MapGridGroup> GridGroups = new List<MapGridGroup>();
        DownMenu SetMenu;
        DownMenu UpgradeMenu;
        #region Property
        public PAC_InGame PAC_InGame => (PAC_InGame)PageManger;

        #endregion

        #region PopEvent
        void MoneyViewrPop()
        {
            SelectPop = 2;
        }
        /// <summary>
        /// Expects popup 3 to be live. It fills that popup with the object index and an optional
        /// tile, refreshes it and recentres it.
        /// </summary>
        public void ObjectStatusPopActivate(int objectIndex, SetTile setTile = null)
        {
            ((StatusPop)LivePopPages[3]).ObjectIndex = objectIndex;
            ((StatusPop)LivePopPages[3]).SetTile = setTile;
            ((StatusPop)LivePopPages[3]).DataRefresh();
            ((StatusPop)LivePopPages[3]).transform.localPosition = Vector3.zero;
        }
        /// <summary>
        /// Selects popup 3 and then closes it through PopClose; aChange calls this during
        /// activation.
        /// </summary>
        void ObjectStatusPop()
        {
            SelectPop = 3;
            ((StatusPop)LivePopPages[3]).PopClose();
        }
        #endregion

        #region DownMenu

        /// <summary>
        /// Forwards reads and writes to PAC_InGame's mode, so the page holds no mode state of its
        /// own.
        /// </summary>
        public PAC_InGame.GAMEMODE myGameMode
        {
            get
            {
                return PAC_InGame.myGameMode;
            }
            set
            {
                PAC_InGame.myGameMode = value;
            }
        }

        /// <summary>
        /// Choosing one mode deactivates and forgets the other menu. If the chosen menu is already
        /// ACTIVATE, nothing new is made; otherwise a fresh copy of its prefab is instantiated. For
        /// any other mode, such as CLICKER, setObj stays null and neither menu is touched.
        /// </summary>
        public void DownMenuActivate(PAC_InGame.GAMEMODE gameMode)
        {
            GameObject setObj = null;
            switch (gameMode)
            {
                case PAC_InGame.GAMEMODE.UPGRADE:
                    if (SetMenu)
                    {
                        SetMenu.MyState = STATE.DEACTIVATE;
                        SetMenu = null;
                    }
                    if (UpgradeMenu && UpgradeMenu.MyState == STATE.ACTIVATE)
                        return;
                    setObj = Instantiate(PreUpgradeMenu.gameObject);
                    UpgradeMenu = setObj.GetComponent<DownMenu>();
                    break;
                case PAC_InGame.GAMEMODE.SET:
                    if (UpgradeMenu)
                    {
                        UpgradeMenu.MyState = STATE.DEACTIVATE;
                        UpgradeMenu = null;
                    }
                    if (SetMenu && SetMenu.MyState == STATE.ACTIVATE)
                        return;
                    setObj = Instantiate(PreSetMenu.gameObject);
                    SetMenu = setObj.GetComponent<DownMenu>();
                    break;
            }
            if (setObj != null)
            {
                // The new menu gets its owning page, is parented under DownMenuContents and is
                // stretched to fill it: anchors span 0 to 1 and sizeDelta is zero.
                var rt = setObj.GetComponent<RectTransform>();
                setObj.GetComponent<DownMenu>().InGameUIPage = this;
                setObj.transform.SetParent(DownMenuContents);
                setObj.transform.localPosition = Vector3.zero;
                setObj.transform.localScale = Vector3.one;
                rt.anchorMin = new Vector2(0, 0);
                rt.anchorMax = new Vector2(1, 1);
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = Vector2.zero;
                // The state is set last, so the menu already has its page, parent and layout when
                // it switches to ACTIVATE.
                setObj.GetComponent<DownMenu>().MyState = STATE.ACTIVATE;
            }
        }
        #endregion

        #region MoneyDataView
        /// <summary>
        /// Does nothing unless popup 2 is currently live.
        /// </summary>
        public void ViewDataRefresh()
        {
            if (LivePopPages.ContainsKey(2))
            {
                ((PlayerMoneyViewPop)LivePopPages[2]).ListInitialize();
            }
        }
        #endregion

        /// <summary>
        /// Only buttons assigned in the inspector are added, before the base registration runs.
        /// </summary>
        protected override void ButtonInitialize()
        {
            if (ClickerModeButton)
                BasicButtons.Add(ClickerModeButton);
            if (UpGradeMenuButton)
                BasicButtons.Add(UpGradeMenuButton);
            if (SetMenuButton)
                BasicButtons.Add(SetMenuButton);
            if (OptionPopButton)
                BasicButtons.Add(OptionPopButton);
            base.ButtonInitialize();
        }

        protected override void aChange()
        {
            base.aChange();
            // Alpha 0 makes the background invisible while it remains in place.
            BackGround.GetComponent<CanvasGroup>().alpha = 0;
            MoneyDataViewerPopButton.Actiavte += MoneyViewrPop;
            ViewDataRefresh();
            PAC_InGame.ClickerMode();
            ObjectStatusPop();
        }
        protected override void aProcess(float delta)
        {
            base.aProcess(delta);
            // Eases a fraction delta*5 of the remaining distance each frame.
            UI_Layout.anchoredPosition = Vector2.Lerp(UI_Layout.anchoredPosition, TargetPos, delta * UI_MoveSpeed);
        }

    }
}

/*
 * Game manager for the point-and-click game. It exposes the data manager, player data, money and
 * options as typed views over the GarriVel base classes. Each time PlayTimeM changes while in
 * game, Timer runs one payout: it shows labels for the tiles that can run, replaces HaveMoney with
 * the post-payout total and refreshes the UI.
 */
using GarriVel;
using System.Collections.Generic;
using UnityEngine;

namespace PointAndClick
{
    public class PointAndClickGameManager : GameManagerBasic
    {
        public AnimalDataTable AnimalDataTable;
        public ObjectStatusTableSc ObjectStatusTable;

        public Dictionary<int, Dictionary<int, UpgradeLine>> TotalUpgradeTable;

        public static PointAndClickGameManager Get => ((PointAndClickGameManager)GameManagerBasic.Get);
        /// <summary>
        /// Replaces a missing data manager, or one of any other type, with a
        /// PointAndClickDataManager. The casts in this class and in PointAndClickDataManager then
        /// hold.
        /// </summary>
        public override DataManager DataManager
        {
            get
            {
                if(_DataManager != null)
                {
                    if(_DataManager.GetType() != typeof(PointAndClickDataManager))
                    {
                        _DataManager = new PointAndClickDataManager();
                    }
                }
                else
                {
                    _DataManager = new PointAndClickDataManager();
                }
                return _DataManager;
            }
        }
        PointAndClickDataManager PointAndClickDataManager => (PointAndClickDataManager)DataManager;
        public PlayerSaveData PlayerData
        {
            get => (PlayerSaveData)PointAndClickDataManager.PlayerData;
            set
            {
                PointAndClickDataManager.PlayerData = value;
            }
        }

        /// <summary>
        /// Setting money through this property refreshes the in-game UI only while the game state
        /// is INGAME.
        /// </summary>
        public TotalMoney PlayerMoney
        {
            get => PlayerData.HaveMoney;
            set 
            {
                PlayerData.HaveMoney = value;
                if(MyGameState == GAMESTATE.INGAME) PAC_InGame.InGameUIPage.ViewDataRefresh();
            }
        }
    
        public PointAndClickOptionData OptionData => (PointAndClickOptionData)PointAndClickDataManager.OptionData;

        /// <summary>
        /// Valid only while the base InGamePage holds a PAC_InGame instance.
        /// </summary>
        public PAC_InGame PAC_InGame => (PAC_InGame)InGamePage;

        public void ObjectCall()
        {

        }

        /// <summary>
        /// Chooses the object group on PAC_InGame from the object's ObjectType. Types outside the
        /// four cases leave SetGroup null.
        /// </summary>
        void _ObjectCall(SetObjectData a)
        {
            SetObjectGroup SetGroup = null;
            switch (a.ObjectData.ObjectType)
            {
                case (int)ObjectPositionIndex.Plant:
                    SetGroup = PAC_InGame.Plants;
                    break;
                case (int)ObjectPositionIndex.Animal:
                    SetGroup = PAC_InGame.Animal;
                    break;
                case (int)ObjectPositionIndex.Decoration:
                    SetGroup = PAC_InGame.Decoration;
                    break;
                case (int)ObjectPositionIndex.Terrain:
                    SetGroup = PAC_InGame.Terrain;
                    break;
            }
        }
        void ObjectUpgradeSet()
        {
           
        }

        /// <summary>
        /// The language comes from the loaded option data before SoundManager initializes, after
        /// the base state change has run.
        /// </summary>
        protected override void aChange()
        {
            base.aChange();
            TextManager.Get.NowSelectLanguage = OptionData.Language;
            SoundManager.Get.Initialize();
        }
        protected override void Timer(float delta)
        {
            // PlayTimeM is captured before base.Timer so a change made during this tick can be
            // detected. The payout then runs once per change, not every frame.
            var pre = PlayTimeM;
            base.Timer(delta);

            if (pre != PlayTimeM && MyGameState == GAMESTATE.INGAME)
            {
                GetMoneyView.Get.MakeViewInfo(PointAndClickDataManager.ActivateTile());
                // Writes HaveMoney directly and refreshes the UI on the next line, instead of
                // going through the PlayerMoney setter.
                PlayerData.HaveMoney = PointAndClickDataManager.GetAfterTotalMoney();
                PAC_InGame.InGameUIPage.ViewDataRefresh();
            }
        }

        /// <summary>
        /// Saves both player and option data before quitting. OptionPop hooks this to its exit
        /// button.
        /// </summary>
        public static void GameExit()
        {
            GameManagerBasic.Get.DataManager.PlayerDataSave();
            GameManagerBasic.Get.DataManager.OptionDataSave();
            Application.Quit();
        }
    }
}

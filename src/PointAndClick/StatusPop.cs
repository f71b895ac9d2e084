/*
 * Detail popup for one object type, shown in buy mode when SetTile is null and in placed mode for
 * a placed tile. ObjectIndex selects the status, animal data and thumbnail tile, and DataRefresh
 * draws them and toggles the buy or upgrade controls. Money lists are rebuilt from a template row
 * each time. Closing only moves the page off screen, so aChange hooks the buttons once and later
 * opens reuse the page.
 */
using GarriVel;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;

namespace PointAndClick
{
    public class StatusPop : PopPage
    {
        /// <summary>
        /// Index into the status, animal and tile tables. It is set directly in buy mode and copied
        /// from SetTile otherwise.
        /// </summary>
        public int ObjectIndex;
        private SetTile _SetTile;

        public Tilemap Objectthumnail;

        public TextSetElements ObjectName;
        public TextSetElements NowEa;
        public TextSetElements ObjectText;

        [Header("RightArea")]
        public DynamicList BuyCost;
        public CanvasGroup[] BuyActiveUI;

        public DynamicList UpgradeCost;
        public CanvasGroup[] UpgradeActiveUI;

        public DynamicList GetMoney; // 얻을 수 있는 재화 출력부

        public Slider CorrectionValueController;

        public BasicButton BuyButton;
        public BasicButton UpgradeButton;
        public BasicButton Delete;

        public MoneyViewElement TemplateListElement;

        PlayerSaveData PlayerSaveData => PointAndClickGameManager.Get.PlayerData;

        ObjectStatus NowStatus => PointAndClickGameManager.Get.ObjectStatusTable.ObjectStatusTable.PickingTable[ObjectIndex];

        BasicAnimalData BasicAnimalData => PointAndClickGameManager.Get.AnimalDataTable.TableData.PickingTable[ObjectIndex];

        /// <summary>
        /// Returns null when ObjectIndex is past the end of the tile table, which leaves the
        /// thumbnail empty.
        /// </summary>
        TileBase SetTileBase
        {
            get
            {
                if (((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetTileTable.TileBases.Length > ObjectIndex)
                {
                    return ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetTileTable.TileBases[ObjectIndex];
                }
                return null;
            }
        }
        /// <summary>
        /// Assigning a tile also syncs ObjectIndex to its TileIndex. Assigning null keeps the
        /// previous ObjectIndex.
        /// </summary>
        public SetTile SetTile
        {
            get {  return _SetTile;  }
            set
            {
                _SetTile = value;
                if (_SetTile != null)
                {
                    ObjectIndex = _SetTile.TileIndex;
                }
            }
        }

        /// <summary>
        /// true shows the buy controls and hides the upgrade ones; false does the reverse. Hidden
        /// groups get alpha 0 and stop blocking raycasts, so they take no clicks.
        /// </summary>
        private void UpgradeBuySwap(bool a)
        {
            CanvasGroup[] OnCanvas = new CanvasGroup[0];
            CanvasGroup[] OffCanvas = new CanvasGroup[0];

            if (a)
            {
                OnCanvas = BuyActiveUI;
                OffCanvas = UpgradeActiveUI;
            }
            else
            {
                OnCanvas = UpgradeActiveUI;
                OffCanvas = BuyActiveUI;
            }

            for (int i = 0; i < OnCanvas.Length; i++)
            {
                if (OnCanvas[i] != null)
                {
                    OnCanvas[i].alpha = 1;
                    OnCanvas[i].blocksRaycasts = true;
                }
            }
            for (int i = 0; i < OffCanvas.Length; i++)
            {
                if (OffCanvas[i] != null)
                {
                    OffCanvas[i].alpha = 0;
                    OffCanvas[i].blocksRaycasts = false;
                }
            }
        }

        /// <summary>
        /// If the player can afford it, hands the grid a new tile built from the animal's TileInfo,
        /// starts placement mode and deducts the buy cost at once. The page closes whether or not
        /// the purchase happened.
        /// </summary>
        void ObjectBuy()
        {
            if (PlayerSaveData.HaveMoney >= NowStatus.BuyCost)
            {
                ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetTile = new SetTile(BasicAnimalData.TileInfo);

                ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetModeInitialize();

                // Deducts through HaveMoney directly, so the PlayerMoney setter's UI refresh does
                // not run here.
                PlayerSaveData.HaveMoney -= NowStatus.BuyCost;
            }

            PopClose();
        }
        void ObjectUpgrade()
        {

        }

        /// <summary>
        /// Removes the placed tile this page shows from the map and the save, then closes; in buy
        /// mode there is no placed tile and nothing happens.
        /// </summary>
        void ObjectDelete()
        {
            if (SetTile != null)
            {
                ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.Delete(new Vector3Int(SetTile.PosX, SetTile.PosY, 0));
                PopClose();
            }
        }

        /// <summary>
        /// Only applies to a placed tile. The new multiplier is saved to disk immediately, and only
        /// the gain list is redrawn.
        /// </summary>
        public void CorrectionValueChange()
        {
            if (SetTile != null)
            {
                SetTile.CorrectionValue = CorrectionValueController.value;
                PointAndClickGameManager.Get.DataManager.PlayerDataSave();
                SetGetMoneyData();
            }
        }

        /// <summary>
        /// Clears the list's children, then adds new rows made from the template. Each row is
        /// parented before Initialize runs, and the list lays itself out last.
        /// </summary>
        void SetMoneyList(DynamicList list,TotalMoney t)
        {
            list.ChildDelete();
            var s = SetMoneyData(t);
            for (int i = 0; i < s.Count; i++)
            {
                s[i].gameObject.SetActive(true);
                s[i].transform.SetParent(list.transform);
                s[i].Initialize();
            }
            list.Initailize();
        }

        List<MoneyViewElement> SetMoneyData(TotalMoney t)
        {
            List<MoneyViewElement> list = new List<MoneyViewElement>();
            for (int i = 0; i < t.Arr.Length; i++) 
            {
                // Only positive amounts get a row, so zero and negative entries are not shown.
                if (t.Arr[i] > 0)
                {
                    MoneyViewElement m = Instantiate(TemplateListElement.gameObject).GetComponent<MoneyViewElement>();
                    m.Money = t.Arr[i];
                    m.MoneyCode = TotalMoney.MoneyNameCode[i];
                    list.Add(m);
                }
            }

            return list;
        }

        /// <summary>
        /// Shows net income as gain minus use cost. For a placed tile it is scaled by
        /// CorrectionValue; in buy mode it is unscaled. Negative net currencies then drop out in
        /// SetMoneyData.
        /// </summary>
        void SetGetMoneyData()
        {
            TotalMoney totalMoney = new TotalMoney();
            totalMoney += NowStatus.GetMoney;
            
            totalMoney -= NowStatus.UsingCost;

            if (SetTile != null)
            {
                totalMoney *= SetTile.CorrectionValue;
            }

            SetMoneyList(GetMoney, totalMoney);
        }
        /// <summary>
        /// Must run after ObjectIndex or SetTile is set. Every table lookup below reads
        /// ObjectIndex.
        /// </summary>
        public void DataRefresh()
        {
            Objectthumnail.ClearAllTiles();
            TileBase[] t = new TileBase[] { SetTileBase };
            // The thumbnail always shows a single tile at cell (-1, -1) of its own tilemap.
            Vector3Int[] temVector = new Vector3Int[] { new Vector3Int(-1, -1, 0) };
   
            Objectthumnail.SetTiles(temVector, t);
            SetMoneyList(BuyCost, NowStatus.BuyCost);
            SetMoneyList(UpgradeCost, NowStatus.UpgradeCost);
            SetGetMoneyData();

            ObjectName.TextCode = BasicAnimalData.AnimalNameCode;
            ObjectName.Initialize();
            ObjectText.TextCode = BasicAnimalData.AnimalBasicTextCode;
            ObjectText.Initialize();

            if (SetTile != null)
            {
                UpgradeBuySwap(false);
                // Setting the slider here may call CorrectionValueChange if the slider is wired to
                // it.
                CorrectionValueController.value = SetTile.CorrectionValue;
            }
            else
            {
                UpgradeBuySwap(true);
            }
        }

        public override void PopClose()
        {
            // Does not call the base close. The page stays alive off screen at 9999 on each axis,
            // so its handlers and state remain.
            transform.localPosition = new Vector3(9999, 9999, 9999);
        }

        protected override void aChange()
        {
            base.aChange();
            
            

            // Each button gets its handler once per page copy here.
            BuyButton.Actiavte += ObjectBuy;
            UpgradeButton.Actiavte += ObjectUpgrade;
            Delete.Actiavte += ObjectDelete;
            // Runs once, when UI_Page.PopUp activates this copy; later opens only move it back on
            // screen, so each handler is added once.
            DataRefresh();
        }
    }
}

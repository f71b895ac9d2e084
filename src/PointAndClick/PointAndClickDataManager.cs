/*
 * Save and load of player and option data in binary files, plus the money rules for placed tiles.
 * ValidMoneySet caches, per tile type, the currency indices that are nonzero in each cost table.
 * ObjectActivate_UsingMoney and ObjectActivate_GetMoney scale a tile type's use cost and gain by
 * the tile's CorrectionValue. ActivateTile chooses which placed tiles can run on the current
 * money, and GetAfterTotalMoney applies their net result.
 */
using GarriVel;
using System.Collections.Generic;
using UnityEngine;

namespace PointAndClick
{
    public class PointAndClickDataManager : DataManager
    {
        /// <summary>
        /// Keyed by tile type index and shared by all instances. Each entry lists the currency
        /// indices that are nonzero in that type's buy, use, upgrade or gain table; all four are
        /// filled together by ValidMoneySet.
        /// </summary>
        public static Dictionary<int, int[]> BuyValidMoneyIndex;
        public static Dictionary<int, int[]> UsingValidMoneyIndex;
        public static Dictionary<int, int[]> UpgradeValidMoneyIndex;
        public static Dictionary<int, int[]> GetValidMoneyIndex;

        public override PlayerData PlayerData
        {
            get
            {
                if (_PlayerData == null)
                {
                    _PlayerData = new PlayerSaveData();
                }
                return _PlayerData;
            }
        }
        /// <summary>
        /// When no save file exists, a fresh PlayerSaveData is written first. The read that follows
        /// therefore always loads from the file.
        /// </summary>
        public override void PlayerDataCall()
        {
            string Path = SaveDirectoryPath + "/" + SaveFileName;
            if (!System.IO.File.Exists(Path))
            {
                Debug.Log("You don't have save");
                PlayerData = new PlayerSaveData();
                PlayerDataSave();
            }

            PlayerData = Binary_DataManager.BinaryDataRead<PlayerSaveData>(Path);
        }
        public override void PlayerDataSave()
        {
            string Path = SaveDirectoryPath + "/" + SaveFileName;
            Binary_DataManager.BinaryDataSave((PlayerSaveData)PlayerData, Path);
        }

        public override OptionData OptionData 
        { 
            get
            {
                if( _OptionData == null)
                {
                    _OptionData = new PointAndClickOptionData();
                }
                return _OptionData;
            }
        }

        /// <summary>
        /// Example: a BuyCost array of {0, 5, 0, 2} stores {1, 3} in BuyValidMoneyIndex[i]. Repeat
        /// calls for the same i return early.
        /// </summary>
        public static void ValidMoneySet(int i)
        {
            // Collects, in ascending order, the indices of T.Arr whose value is not zero. Negative
            // values count as nonzero.
            int[] validCheck(TotalMoney T)
            {
                List<int> validIndex = new List<int>();
                for(int j =0; j < T.Arr.Length; j++)
                {
                    if(T.Arr[j] != 0)
                    {
                        validIndex.Add(j);
                    }
                }
                int[] validArr = new int[validIndex.Count];
                for(int j = 0; j < validIndex.Count; j++)
                {
                    validArr[j] = validIndex[j];
                }

                return validArr;
            }
            var ObjectStatusTable = PointAndClickGameManager.Get.ObjectStatusTable.ObjectStatusTable;

            if (BuyValidMoneyIndex == null)
            {
                BuyValidMoneyIndex = new Dictionary<int, int[]>();
            }
            if(UsingValidMoneyIndex == null)
            {
                UsingValidMoneyIndex = new Dictionary<int, int[]>();
            }
            if (UpgradeValidMoneyIndex == null)
            {
                UpgradeValidMoneyIndex = new Dictionary<int, int[]>();
            }
            if (GetValidMoneyIndex == null)
            {
                GetValidMoneyIndex = new Dictionary<int, int[]>();
            }

            // One key check covers all four dictionaries, because entries are only ever added to
            // all four together below.
            if (BuyValidMoneyIndex.ContainsKey(i))
            {
                return;
            }

            // Placeholders are added before the table lookup. If that lookup throws, these empty
            // arrays stay cached and later calls for the same index return early.
            BuyValidMoneyIndex.Add(i, new int[] { });
            UsingValidMoneyIndex.Add(i, new int[] { });
            UpgradeValidMoneyIndex.Add(i, new int[] { });
            GetValidMoneyIndex.Add(i, new int[] { });

            var nowsta = ObjectStatusTable.PickingTable[i];

            BuyValidMoneyIndex[i] = validCheck(nowsta.BuyCost);
            UsingValidMoneyIndex[i] = validCheck(nowsta.UsingCost);
            UpgradeValidMoneyIndex[i] = validCheck(nowsta.UpgradeCost);
            GetValidMoneyIndex[i] = validCheck(nowsta.GetMoney);
        }
        public static TotalMoney ObjectActivate_UsingMoney(SetTile setTile)
        {
            var NowSta = PointAndClickGameManager.Get.ObjectStatusTable.ObjectStatusTable.PickingTable[setTile.TileIndex];
            
            // The tile type's use cost is scaled by this tile's CorrectionValue.
            // ObjectActivate_GetMoney does the same for the gain.
            return new TotalMoney() + (NowSta.UsingCost * setTile.CorrectionValue);
        }
        public static TotalMoney ObjectActivate_GetMoney(SetTile setTile)
        {
            var NowStas = PointAndClickGameManager.Get.ObjectStatusTable.ObjectStatusTable.PickingTable[setTile.TileIndex];
            return new TotalMoney() + (NowStas.GetMoney * setTile.CorrectionValue);
        }

        /// <summary>
        /// Checks tiles in map list order against a running total that starts at HaveMoney and
        /// already includes the gains and costs of tiles accepted earlier. An early tile's income
        /// can fund a later tile, and an early expensive tile can leave too little for a later one.
        /// </summary>
        public List<SetTile> ActivateTile()
        {
            PlayerSaveData plsv = (PlayerSaveData)PlayerData;
            List<SetTile> MapData = plsv.MapData.objectDatas;
            List<SetTile> ErnableData = new List<SetTile>();
            TotalMoney after = new TotalMoney();
            after += plsv.HaveMoney;

            for (int i = 0; i < MapData.Count; i++)
            {
                var ext = ObjectActivate_UsingMoney(MapData[i]);
                var get = ObjectActivate_GetMoney(MapData[i]);
                // A tile that fails the check is left out and does not change the running total.
                if (after >= ext)
                {
                    after += get;
                    after -= ext;
                    ErnableData.Add(MapData[i]);
                }
            }

            return ErnableData;
        }

        /// <summary>
        /// Calls ActivateTile for the tile list, then repeats the same gain-minus-cost sum from
        /// HaveMoney. The result equals the running total ActivateTile ended with.
        /// </summary>
        public TotalMoney GetAfterTotalMoney()
        {
            PlayerSaveData plsv = (PlayerSaveData)PlayerData;
            TotalMoney returnVal = new TotalMoney(); 
            returnVal += plsv.HaveMoney;
            List<SetTile> MapData = ActivateTile();

            for (int i = 0; i < MapData.Count; i++)
            {
                var ext = ObjectActivate_UsingMoney(MapData[i]);
                var get = ObjectActivate_GetMoney(MapData[i]);
                returnVal += get;
                returnVal -= ext;
            }
            return returnVal;
        }

        /// <summary>
        /// A missing options file gets fresh data with Language 2, which is saved and used without
        /// reading the file back.
        /// </summary>
        public override void OptionDataCall()
        {
            string Path = SaveDirectoryPath + "/" + OptionFileName;
            if (!System.IO.File.Exists(Path))
            {
                Debug.Log("You don't have save");
                OptionData = new PointAndClickOptionData();
                ((PointAndClickOptionData)OptionData).Language = 2;
                OptionDataSave();
                return;
            }

            OptionData = Binary_DataManager.BinaryDataRead<PointAndClickOptionData>(Path);
        }
        public override void OptionDataSave()
        {
            string Path = SaveDirectoryPath + "/" + OptionFileName;
            Binary_DataManager.BinaryDataSave((PointAndClickOptionData)OptionData, Path);
        }
    }
}

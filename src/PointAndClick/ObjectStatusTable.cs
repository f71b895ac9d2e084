/*
 * CSV-backed table of object status rows, keyed by AnimalID, with columns for buy, upgrade and use
 * costs and money gained. SetData rebuilds the rows from parsed CSV dictionaries, reading the
 * columns in CSV_Keys order, and then rebuilds the lookup. CSV_Data_Make writes a header row
 * followed by one row per entry. PickingTable gives lookup by AnimalID and is built lazily from
 * Datas.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PointAndClick
{
    [System.Serializable]
    public class ObjectStatusTable : GarriVel.CSV_DataBasic
    {
        public List<ObjectStatus> Datas = new List<ObjectStatus>();

        Dictionary<int, ObjectStatus> _PickingTable = null;
        /// <summary>
        /// Rebuilt when null or empty, so with no rows it is rebuilt on every read.
        /// </summary>
        public Dictionary<int, ObjectStatus> PickingTable
        {
            get
            {
                if (_PickingTable == null)
                {
                    PickingTable_Initialize();
                }
                else if (_PickingTable.Count == 0)
                    PickingTable_Initialize();
                return _PickingTable;
            }
            set
            {
                _PickingTable = value;
            }
        }

        /// <summary>
        /// When AnimalIDs repeat, the later row wins; two rows with ID 100 leave the second in the
        /// table.
        /// </summary>
        public void PickingTable_Initialize()
        {
            _PickingTable = new Dictionary<int, ObjectStatus>();
            for (int i = 0; i < Datas.Count; i++)
            {
                if (!_PickingTable.ContainsKey(Datas[i].AnimalID))
                {
                    _PickingTable.Add(Datas[i].AnimalID, Datas[i]);
                }
                else
                {
                    _PickingTable[Datas[i].AnimalID] = Datas[i];
                }
            }
        }

        /// <summary>
        /// The order matters: it is the header row on save and the order in which values are handed
        /// to ObjectStatus.SetData on load.
        /// </summary>
        public override string[] CSV_Keys => new string[] { "AnimalID", "BuyCost", "UpgradeCost", "UsingCost", "GetMoney" };

        protected override string _CSV_Save_Directory_Path => "ObjectStatus";
        protected override string _CSV_File_Name => "BasicObjectStatusTable";

        public override void CSV_Data_Make(string path)
        {
            // One extra slot holds the header row.
            string[][] csvDataArray = new string[Datas.Count + 1][];
            csvDataArray[0] = CSV_Keys;
            for (int i = 0; i < Datas.Count; i++)
            {
                csvDataArray[i + 1] = Datas[i].ToArrayString();
            }
            GarriVel.CSV_DataManager.CSVDataSave(csvDataArray, path);
        }

        public override void SetData(List<Dictionary<string, object>> da)
        {
            Datas = new List<ObjectStatus>();
            for (int i = 0; i < da.Count; i++)
            {
                ObjectStatus creatData = new ObjectStatus();
                string[] arr = new string[CSV_Keys.Length];
                for (int j = 0; j < CSV_Keys.Length; j++)
                {
                    // A row lacking one of the keys makes the dictionary indexer throw
                    // KeyNotFoundException.
                    arr[j] = da[i][CSV_Keys[j]].ToString();
                }
                creatData.SetData(arr);
                Datas.Add(creatData);
            }
            PickingTable_Initialize();
        }
    }
}

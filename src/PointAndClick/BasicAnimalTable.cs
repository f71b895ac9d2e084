/*
 * Loads, keeps and saves the animal catalogue. SetData turns each spreadsheet row into a
 * comma-joined string, which BasicAnimalData.SetData parses; that parse also registers the
 * animal's names and descriptions in the global text table under codes derived from its ID.
 * CSV_Data_Make goes the other way, rebuilding each row from BasicAnimalData.ToString, which reads
 * those texts back. PickingTable indexes the loaded records by AnimalID. The column order in
 * CSV_Keys, SetData and ToString must stay the same.
 */
using GarriVel;
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using PointAndClick;

namespace PointAndClick
{
    [Serializable]
    public class BasicAnimalTable: CSV_DataBasic
    {
        /// <summary>
        /// Records in spreadsheet row order; duplicate AnimalIDs may appear here, but only the last
        /// of each is kept in PickingTable.
        /// </summary>
        public List<BasicAnimalData> basicAnimalDatas = new List<BasicAnimalData>();

        private Dictionary<int, BasicAnimalData> _PickingTable;
        /// <summary>
        /// Built on first use and rebuilt only while it is null or empty; a later duplicate ID
        /// overwrites the earlier one. Once it holds entries it is returned as is, so records later
        /// replaced through SetData are not reflected here.
        /// </summary>
        public Dictionary<int, BasicAnimalData> PickingTable
        {
            get
            {
                if (_PickingTable == null)
                {
                    _PickingTable = new Dictionary<int, BasicAnimalData>();                  
                    for (int i = 0; i < basicAnimalDatas.Count; i++)
                    {
                        if (!_PickingTable.ContainsKey(basicAnimalDatas[i].AnimalID))
                        {
                            _PickingTable.Add(basicAnimalDatas[i].AnimalID, basicAnimalDatas[i]);
                        }
                        else
                        {
                            _PickingTable[basicAnimalDatas[i].AnimalID] = basicAnimalDatas[i];
                        }
                    }
                }
                else if (_PickingTable.Count == 0)
                {
                    _PickingTable = new Dictionary<int, BasicAnimalData>();
                    for (int i = 0; i < basicAnimalDatas.Count; i++)
                    {
                        if (!_PickingTable.ContainsKey(basicAnimalDatas[i].AnimalID))
                        {
                            _PickingTable.Add(basicAnimalDatas[i].AnimalID, basicAnimalDatas[i]);
                        }
                        else
                        {
                            _PickingTable[basicAnimalDatas[i].AnimalID] = basicAnimalDatas[i];
                        }
                    }
                }
                return _PickingTable;
            }
        }

        /// <summary>
        /// Sixteen columns whose positions BasicAnimalData.SetData and ToString use by index: 0 is
        /// the ID, 1–3 the text codes, 4 the tile, 5 the size and 6 the cost, then name, text and
        /// info for language slots 0, 1 and 2.
        /// </summary>
        public override string[] CSV_Keys =>
            new string[]{ "AnimalID", "AnimalNameCode", "AnimalBasicTextCode", "AnimalInfoTextCode",
                "TileID", "Size", "BuyCost",
                "BasicName", "BasicText", "BasicInfo",
                "EnName","EnText","EnInfo",
                "KrName","KrText","KrInfo"
            };

        protected override string _CSV_Save_Directory_Path => "Animals";

        protected override string _CSV_File_Name => "BasicTable";

        public override void CSV_Data_Make(string path)
        {
            // One extra row holds the header, written at index 0.
            string[][] outPut = new string[basicAnimalDatas.Count+1][];
            outPut[0] = CSV_Keys;
            for (int i = 0; i < basicAnimalDatas.Count; i++)
            {
                // Splitting on commas yields 16 columns only if no name, description or cost text
                // contains a comma.
                string[] tempOut = basicAnimalDatas[i].ToString().Split(',');
                outPut[i + 1] = tempOut;
            }

            CSV_DataManager.CSVDataSave(outPut, path);
        }

        public override void SetData(List<Dictionary<string, object>> da)
        {
            // Replaces the whole list. Every row dictionary must hold every key in CSV_Keys, or
            // the indexer throws.
            basicAnimalDatas = new List<BasicAnimalData>();
            for (int i = 0; i < da.Count; i++)
            {
                // Rebuilds the row as a comma-joined string in key order, e.g. for AnimalID 3 it
                // starts 3,4000,4001,4002. The three stored codes are ignored when parsing,
                // because they are derived from AnimalID. A comma inside a value is stored as %,
                // which texts show as a comma, so it does not split the row.
                string dataToString = "";
                for (int j = 0; j < CSV_Keys.Length; j++)
                {
                    dataToString += da[i][CSV_Keys[j]].ToString().Replace(',', '%');
                    if (j < CSV_Keys.Length - 1)
                    {
                        dataToString += ",";
                    }
                }
                BasicAnimalData temp = new BasicAnimalData();
                // Parsing also writes the animal's texts through TextManager.Get, so the text
                // manager must be available before any row is loaded.
                temp.SetData(dataToString);
                basicAnimalDatas.Add(temp);
            }
        }
    }

    [Serializable]
    public class BasicAnimalData
    {
        public int AnimalID;

        public int AnimalNameCode
        {
            get
            {
                // Each animal owns a block of 1000 codes: AnimalID 0 gives 1000 and AnimalID 4
                // gives 5000. The description and info texts sit at +1 and +2.
                return (AnimalID + 1) * 1000;
            }
        }

        public int AnimalBasicTextCode
        {
            get
            {
                return AnimalNameCode + 1;
            }
        }

        public int AnimalInfoTextCode
        {
            get
            {
                return AnimalNameCode + 2;
            }
        }

        public SetTile TileInfo = new SetTile();

        public Money BuyCost = new Money();

        /// <summary>
        /// Expects at least 16 comma-separated fields in CSV_Keys order. Fewer fields throw
        /// IndexOutOfRangeException, and non-numeric ID, tile or size text throws FormatException.
        /// </summary>
        public void SetData(string a)
        {
            string[] toArr = a.Split(',');
            AnimalID = int.Parse(toArr[0]);

            // An empty tile column falls back to the AnimalID, so animal 7 with no tile gets tile
            // index 7.
            if (toArr[4] != "")
            {
                TileInfo.TileIndex = int.Parse(toArr[4]);
            }
            else
            {
                TileInfo.TileIndex = int.Parse(toArr[0]);
            }

            // Size is written as width|height, e.g. 2|3 gives SizeX 2 and SizeY 3. A value without
            // '|' throws.
            string[] sizeStr = toArr[5].Split('|');

            TileInfo.SizeX = int.Parse(sizeStr[0]);
            TileInfo.SizeY = int.Parse(sizeStr[1]);
            BuyCost.SetData(toArr[6]);

            // Fields 7–9 go to language slot 0, fields 10–12 to slot 1 and fields 13–15 to slot 2,
            // each under the same three codes, matching the Basic, En and Kr column groups.
            BasicTextSet textSet = new BasicTextSet();
            textSet.Code = AnimalNameCode;
            textSet.Text = toArr[7];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 0, true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalBasicTextCode;
            textSet.Text = toArr[8];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 0, true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalInfoTextCode;
            textSet.Text = toArr[9];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 0, true);

            textSet = new BasicTextSet();
            textSet.Code = AnimalNameCode;
            textSet.Text = toArr[10];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 1,true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalBasicTextCode;
            textSet.Text = toArr[11];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 1, true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalInfoTextCode;
            textSet.Text = toArr[12];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 1, true);

            textSet = new BasicTextSet();
            textSet.Code = AnimalNameCode;
            textSet.Text = toArr[13];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 2, true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalBasicTextCode;
            textSet.Text = toArr[14];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 2, true);
            textSet = new BasicTextSet();
            textSet.Code = AnimalInfoTextCode;
            textSet.Text = toArr[15];
            TextManager.Get.GlobalTextTable.TextSetDataInput(textSet, 2, true);

            // Runs once per record, so loading a table of N animals exports the text table N
            // times.
            TextManager.Get.GlobalTextTable.TextTalbe_CSV_DataExport();
        }

        /// <summary>
        /// Produces exactly 16 fields, the last without a trailing comma, so the output parses back
        /// through SetData. The codes are recomputed from AnimalID rather than stored.
        /// </summary>
        public override string ToString()
        {
            string output = "";

            output += AnimalID.ToString()+",";
            output += AnimalNameCode.ToString() + ",";
            output += AnimalBasicTextCode.ToString() + ",";
            output += AnimalInfoTextCode.ToString() + ",";
            output += TileInfo.TileIndex.ToString() + ",";
            output += TileInfo.SizeX.ToString() + "|" + TileInfo.SizeY.ToString() + ",";
            output += BuyCost.ToString() + ",";

            // Each language table must already hold all three codes for this animal, or the
            // dictionary indexer throws KeyNotFoundException.
            Dictionary<int, BasicTextSet> pickingTextTable = TextManager.Get.GlobalTextTable.PickingTextTable[0];
            output += pickingTextTable[AnimalNameCode].Text+ ",";
            output += pickingTextTable[AnimalBasicTextCode].Text +",";
            output += pickingTextTable[AnimalInfoTextCode].Text +",";
            pickingTextTable = TextManager.Get.GlobalTextTable.PickingTextTable[1];
            output += pickingTextTable[AnimalNameCode].Text + ",";
            output += pickingTextTable[AnimalBasicTextCode].Text + ",";
            output += pickingTextTable[AnimalInfoTextCode].Text + ",";
            pickingTextTable = TextManager.Get.GlobalTextTable.PickingTextTable[2];
            output += pickingTextTable[AnimalNameCode].Text + ",";
            output += pickingTextTable[AnimalBasicTextCode].Text + ",";
            output += pickingTextTable[AnimalInfoTextCode].Text;
            return output;
        }
    }
}

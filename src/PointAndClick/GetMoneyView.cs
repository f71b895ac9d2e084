/*
 * Shows floating cost and income labels above placed tiles. For each tile it builds that tile's
 * cached currency indices, computes the scaled use and gain amounts, and places one label per
 * nonzero amount at the tile's world position. Labels come from two pools, one per template, each
 * kept under its own child transform. An inactive child is reused before a new copy is made.
 */
using GarriVel;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PointAndClick
{
    public class GetMoneyView : MonoBehaviour
    {
        public static GetMoneyView Get;
        public GameObject GetTemplate; // Get일때의 오브젝트
        Transform _GetParent;
        public GameObject UseTemplate; // 사용일떄의 오브젝트
        Transform _UseParent; // 사용일 떄의  오브젝트

        /// <summary>
        /// Created on first access as a child of this object at zero local position and unit scale.
        /// The pool lookups and new labels then share one parent.
        /// </summary>
        Transform GetParent
        {
            get
            {
                if(_GetParent == null)
                {
                    var t = new GameObject("GetParent");
                    t.transform.SetParent(transform);
                    t.transform.localPosition = Vector3.zero;
                    t.transform.localScale = Vector3.one;
                    _GetParent = t.transform;
                }
                return _GetParent;
            }
        }

        /// <summary>
        /// Returns the first inactive child under GetParent, or null when every child is active.
        /// Callers instantiate a new label on null.
        /// </summary>
        GameObject GetPoolObject
        {
            get
            {
                for(int i = 0; i < GetParent.childCount; i++)
                {
                    if (!GetParent.GetChild(i).gameObject.activeSelf)
                    {
                        return GetParent.GetChild(i).gameObject;
                    }
                }
                return null;
            }
        }
        GameObject UsePoolObject
        {
            get
            {
                for (int i = 0; i < UseParent.childCount; i++)
                {
                    if (!UseParent.GetChild(i).gameObject.activeSelf)
                    {
                        return UseParent.GetChild(i).gameObject;
                    }
                }
                return null;
            }
        }

        Transform UseParent
        {
            get
            {
                if (_UseParent == null)
                {
                    var t = new GameObject("UseParent");
                    t.transform.SetParent(transform);
                    t.transform.localPosition = Vector3.zero;
                    t.transform.localScale = Vector3.one;
                    _UseParent = t.transform;
                }
                return _UseParent;
            }
        }

        private MapData PlayerMapData
        {
            get
            {
                return PointAndClickGameManager.Get.PlayerData.MapData;
            }
            set
            {
                PointAndClickGameManager.Get.PlayerData.MapData = value;
            }
        }

        /// <summary>
        /// Reads the grid through the game manager each time. The in-game page must exist before
        /// MakeViewInfo runs.
        /// </summary>
        GridSystemManager gridsystem => ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem;

        ObjectStatusTable ObjectStatusTable => PointAndClickGameManager.Get.ObjectStatusTable.ObjectStatusTable;

        List<SetTile> TileData => PlayerMapData.objectDatas;


        /// <summary>
        /// For each tile, use labels are laid out first and gain labels after them. Both kinds
        /// stack upward from the same base point.
        /// </summary>
        public void MakeViewInfo(List<SetTile> setTiles)
        {
            for (int i = 0; i < setTiles.Count; i++)
            {
                // Reset per tile. It keeps growing through both loops, so gain labels sit above
                // that tile's use labels rather than on top of them.
                float Space = 0;
                // 0. 해당 심어진 타일의 최대 옵션들을 딕셔너리로 묶어 준다.
                
                PointAndClickDataManager.ValidMoneySet(setTiles[i].TileIndex);

                //1. 소모에 해당하는 정보를 가져온다.
                TotalMoney _UsingMoney = PointAndClickDataManager.ObjectActivate_UsingMoney(setTiles[i]);
                // This lookup depends on ValidMoneySet having run for the same TileIndex just
                // above; without it the key would be missing.
                int[] validArr = PointAndClickDataManager.UsingValidMoneyIndex[setTiles[i].TileIndex];

                //2. 해당하는 정보를 UI에 뿌려준다
                for (int j = 0; j < validArr.Length; j++)
                {
                    // Only currencies listed for the tile are checked. An amount that scales to
                    // zero, for example with a CorrectionValue of 0, gets no label.
                    if (_UsingMoney.Arr[validArr[j]] != 0)
                    {
                        var t = UsePoolObject;
                        // The pool had no free label, so a new copy of the template is parented
                        // under UseParent with unit scale.
                        if (t == null)
                        {
                            t = Instantiate(UseTemplate);
                            t.transform.SetParent(UseParent);
                            t.transform.localScale = Vector3.one;
                        }
                        t.SetActive(true);
                        Vector3Int Tilepos = new Vector3Int(setTiles[i].PosX, setTiles[i].PosY, 0);
                        Vector3 pos = gridsystem.SetObjectField.CellToWorld(Tilepos);
                        // Example: the first label sits 0.7 above the cell's world position, the
                        // second at 1.0 and the third at 1.3.
                        pos.y += 0.7f + Space;
                        Space += 0.3f;
                        t.transform.position = pos;
                        // Money and MoneyCode are set before Initialize, which reads both to fill
                        // the name, amount and icon.
                        t.GetComponent<MoneyViewElement>().Money = _UsingMoney.Arr[validArr[j]];
                        t.GetComponent<MoneyViewElement>().MoneyCode = TotalMoney.MoneyNameCode[validArr[j]];
                        t.GetComponent<MoneyViewElement>().Initialize();
                        t.GetComponent<HorizontalLayoutGroup>().spacing = 0.2f;
                    }
                }

                //3. 획득에 해당하는 정보를 처리한다.
                TotalMoney _GetMoney = PointAndClickDataManager.ObjectActivate_GetMoney(setTiles[i]);
                // Reuses validArr for the gain indices that ValidMoneySet cached for this
                // TileIndex.
                validArr = PointAndClickDataManager.GetValidMoneyIndex[setTiles[i].TileIndex];

                // 4. 해당하는 정보를 UI에 뿌려준다.
                for (int j = 0; j < validArr.Length; j++)
                {
                    if (_GetMoney.Arr[validArr[j]] != 0)
                    {
                        // Same pooling as the use labels, but drawn from GetParent with the
                        // GetTemplate prefab.
                        var t = GetPoolObject;
                        if (t == null)
                        {
                            t = Instantiate(GetTemplate);
                            t.transform.SetParent(GetParent);
                            t.transform.localScale = Vector3.one;
                        }
                        t.SetActive(true);
                        Vector3Int Tilepos = new Vector3Int(setTiles[i].PosX, setTiles[i].PosY, 0);
                        Vector3 pos = gridsystem.SetObjectField.CellToWorld(Tilepos);
                        pos.y += 0.7f + Space;
                        Space += 0.3f;
                        t.transform.position = pos;
                        t.GetComponent<MoneyViewElement>().Money = _GetMoney.Arr[validArr[j]];
                        t.GetComponent<MoneyViewElement>().MoneyCode = TotalMoney.MoneyNameCode[validArr[j]];
                        t.GetComponent<MoneyViewElement>().Initialize();
                        t.GetComponent<HorizontalLayoutGroup>().spacing = 0.2f;
                    }
                }
            }
        }


        private void Start()
        {
            // Get is set in Start, so it stays null until this component's first frame.
            Get = this;
        }
    }
}

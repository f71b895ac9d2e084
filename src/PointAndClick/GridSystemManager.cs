/*
 * Runs object placement on three tilemaps: a preview footprint that follows the mouse, a grid
 * whose cells are tinted by placement state, and the field of placed objects. SetModeInitialize
 * draws the footprint and turns placement on. Each Update then moves the preview and has Check
 * test and tint the cells under it, and a click places the object with SetTiles before DataSave
 * charges Cost and saves a copy of SetTile. SetObjectPosTable maps every occupied cell to its
 * whole footprint, which is how a click on any cell finds the saved record for the status pop-up
 * or for Delete. Initialize rebuilds placed objects from saved map data.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using GarriVel;

namespace PointAndClick
{
    public class GridSystemManager : MonoBehaviour
    {
        /// <summary>
        /// Asset whose TileBases array is indexed by SetTile.TileIndex to choose the tile drawn for
        /// an object.
        /// </summary>
        public SetTileTable SetTileTable;
        /// <summary>
        /// The object being placed. Every SetTiles call overwrites its PosX and PosY, including the
        /// calls made by Initialize and Delete.
        /// </summary>
        public SetTile SetTile;
        /// <summary>
        /// Placed objects live on SetObjectField, and SelectorField carries the preview and is
        /// moved to the mouse. GridField holds one tile per buildable cell, so a cell with no grid
        /// tile counts as off the map.
        /// </summary>
        public Tilemap SetObjectField;
        public Tilemap SelectorField;
        public Tilemap GridField;
        //현재 선택한 셋 오브젝트의 타일맵 인덱스 그리드필드에서 표시를 위해
        private int PickingPivot = 0;

        [Header("Default Tile Set")]
        public TileBase DefaultSelect; //기본 선택값
        public TileBase PossibleSelect; //설치 가능
        public TileBase ImpossibleSelect; //설치 불가능
        /// <summary>
        /// Used in the Update color lerp as deltaTime times this value; at 60 frames per second
        /// each frame closes about 5/60, roughly 8%, of the gap to TargetGridFieldColor.
        /// </summary>
        float GridFieldColorChangeSpeed = 5f;
        /// <summary>
        /// Clear hides the grid. SetModeInitialize sets it to half-transparent white, and every
        /// SetTiles call sets it back to clear.
        /// </summary>
        Color TargetGridFieldColor = Color.clear;

        private TotalMoney PlayerMoney
        {
            get => PointAndClickGameManager.Get.PlayerMoney;
            set => PointAndClickGameManager.Get.PlayerMoney = value;
        }
        private MapData PlayerMapData 
        {
            get => PointAndClickGameManager.Get.PlayerData.MapData;
            set => PointAndClickGameManager.Get.PlayerData.MapData = value;
        }
        /// <summary>
        /// Deducted from PlayerMoney by DataSave when an object is placed.
        /// </summary>
        public TotalMoney Cost = new TotalMoney();

        public bool SetPossible; // 오브젝트 설치 가능여부
        /// <summary>
        /// True while an object is being placed. SetTiles turns it off, and that also happens
        /// during Initialize and Delete.
        /// </summary>
        public bool Activate;
        /// <summary>
        /// Update calls this after SetTiles, so SetTile already holds the footprint's min corner
        /// when it is copied. The copy is added to the saved map data, which keeps the record apart
        /// from later writes to SetTile.
        /// </summary>
        private void DataSave()
        {
            PlayerMoney -= Cost;
            var setTile = new SetTile(SetTile);
            PlayerMapData.objectDatas.Add(setTile);
            PointAndClickGameManager.Get.DataManager.PlayerDataSave();
        }
        /// <summary>
        /// Takes a new copy of the animal's tile info, so later position writes go to the copy and
        /// not to ani.TileInfo.
        /// </summary>
        public void SettAnimalData(BasicAnimalData ani)
        {
            SetTile = new SetTile(ani.TileInfo);
        }


        /// <summary>
        /// Maps each occupied cell to the array of every cell in its object's footprint, and all
        /// cells of one object share that array.
        /// </summary>
        Dictionary<Vector3Int, Vector3Int[]> SetObjectPosTable = new Dictionary<Vector3Int, Vector3Int[]>();
        TileBase SetTileBase => SetTileTable.TileBases[SetTile.TileIndex];

        public Vector2Int SetTileSize => new Vector2Int(SetTile.SizeX, SetTile.SizeY);
        /// <summary>
        /// Centers the footprint on the selector's origin using integer halves. For example, a 3 by
        /// 2 object starts at (-1, -1) and covers x -1..1 and y -1..0.
        /// </summary>
        public void SetModeInitialize()
        {
            TargetGridFieldColor = Color.white;
            TargetGridFieldColor.a = 0.5f;
            Activate = true;
            // Held by the in-game manager until the object is placed, which puts SET into SETTING.
            PointAndClickGameManager.Get.PAC_InGame.SetObject = this;
            SelectorField.ClearAllTiles();
            // CheckArea and PreSelect restart empty, so the first Check has no old cells to reset.
            CheckArea = new List<Vector3>();
            Vector3Int temp = Vector3Int.zero;
            PreSelect = new Vector3Int[0];
            temp.x -= SetTileSize.x / 2;
            temp.y -= SetTileSize.y / 2;

            for (int i = 0; i < SetTileSize.x; i++)
            {
                for (int j = 0; j < SetTileSize.y; j++)
                {
                    Vector3Int tempVector = temp;
                    tempVector.x += i;
                    tempVector.y += j;
                    TileBase targetTile = SetTileTable.TileBases[SetTile.TileIndex];
                    SelectorField.SetTile(tempVector, targetTile);
                    CheckArea.Add(tempVector);
                }
            }



        }
        List<Vector3> CheckArea = new List<Vector3>();

        Vector3Int[] PreSelect = new Vector3Int[0];

        /// <summary>
        /// Each call first returns the cells from the last call to their default look, then tests
        /// the cells under the selector. A cell with no grid tile makes the result false and is not
        /// tinted. Every on-grid cell is tinted impossible, and an occupied one also makes the
        /// result false. The cells are repainted as possible only when all of them pass.
        /// </summary>
        public bool Check()
        {
            bool tf = true;
            GridTileRefresh(PreSelect);
            Vector3Int temp = GridFieldMousePos;
            List<Vector3Int> temp1 = new List<Vector3Int>();
            // The start cell is set back by the full size, plus one more for even sizes and for
            // size 1. Size 1 starts 2 cells back, size 2 and size 3 start 3 back, and size 4
            // starts 5 back.
            temp.x -= SetTileSize.x;
            if (SetTileSize.x % 2 == 0)
            {
                temp.x -= 1;
            }
            else if (SetTileSize.x == 1)
            {
                temp.x -= 1;
            }

            temp.y -= SetTileSize.y;
            if (SetTileSize.y % 2 == 0)
            {
                temp.y -= 1;
            }
            else if (SetTileSize.y == 1)
            {
                temp.y -= 1;
            }

            for (int i = 0; i < SetTileSize.x; i++)
            {
                for (int j = 0; j < SetTileSize.y; j++)
                {
                    Vector3Int tempVector = temp;
                    tempVector.x += i;
                    tempVector.y += j;
                    tempVector.z = 0;

                    if (!GridField.HasTile(tempVector))
                    {
                        tf = false;
                    }
                    else
                    {
                        temp1.Add(tempVector);
                        GridField.SetTile(tempVector, ImpossibleSelect);
                        if (SetObjectField.HasTile(tempVector))
                        {
                            tf = false;
                        }
                    }
                }
            }
            // Only on-grid cells are kept, so the next call resets exactly the cells tinted now.
            PreSelect = new Vector3Int[temp1.Count];
            for (int i = 0; i < temp1.Count; i++)
            {
                PreSelect[i] = temp1[i];
            }
            if (!tf)
            {
                return tf;
            }
            
            // Every kept cell is free at this point, so each one becomes the possible tile.
            GridTileRefresh(PreSelect,true);
            return tf;
        }

        /// <summary>
        /// Select mode tints each cell possible or impossible by occupancy. Otherwise free cells go
        /// back to DefaultSelect and occupied cells keep the tile they have.
        /// </summary>
        void GridTileRefresh(Vector3Int[] pos, bool SelectMode = false)
        {
            if (SelectMode)
            {
                for (int i = 0; i < pos.Length; i++)
                {
                    if (!SetObjectField.HasTile(pos[i]))
                    {
                        GridField.SetTile(pos[i], PossibleSelect);
                    }
                    else
                    {
                        GridField.SetTile(pos[i], ImpossibleSelect);
                    }
                }
                return;
            }
            for (int i = 0; i < pos.Length; i++)
            {
                if(!SetObjectField.HasTile(pos[i]))
                {
                    GridField.SetTile(pos[i], DefaultSelect);
                }
            }
        }

        /// <summary>
        /// Draws tileBase on every cell and tints those grid cells impossible. It also records the
        /// footprint, stores its min corner in SetTile and ends placement mode. A null tileBase
        /// erases the object's tiles, which Delete relies on.
        /// </summary>
        public void SetTiles(Vector3Int[] Pos, TileBase tileBase)
        {
            TileBase[] tileBases = new TileBase[Pos.Length];

            _SetObjectPosTable(Pos);


            // This min corner is what gets saved, and it is what GetMapDataIndex and
            // SetTiles(SetTile) match against.
            var minPos = GetMinPos(Pos);
            SetTile.PosX = minPos.x;
            SetTile.PosY = minPos.y;
            for (int i = 0; i < tileBases.Length; i++)
            {
                tileBases[i] = tileBase;
            }
            SetObjectField.RefreshAllTiles();
            SetObjectField.SetTiles(Pos, tileBases);
            for (int i = 0; i < tileBases.Length; i++)
            {
                tileBases[i] = ImpossibleSelect;
            }
            GridField.SetTiles(Pos, tileBases);
            SelectorField.ClearAllTiles();
            TargetGridFieldColor = Color.clear;
            Activate = false;
        }
        /// <summary>
        /// Places the current object on the cells kept by the last Check.
        /// </summary>
        public void SetTiles()
        {
            SetTiles(PreSelect, SetTileBase);
        }
        /// <summary>
        /// Rebuilds a saved footprint from its min corner in column-major order. For a 2 by 3
        /// object at (4, 1), i = 1 and j = 2 give index 5 and cell (5, 3).
        /// </summary>
        public void SetTiles(SetTile data)
        {
            var tile = new Vector3Int[data.SizeX * data.SizeY];
            for(int i =0;i < data.SizeX; i++)
            {
                for(int j =0;j< data.SizeY; j++)
                {
                    
                    int index = i * data.SizeY + j;
                    tile[index] = new Vector3Int(data.PosX, data.PosY, 0);
                    tile[index].x += i;
                    tile[index].y += j;
                }
            }
            SetTiles(tile, SetTileTable.TileBases[data.TileIndex]);
        }

        /// <summary>
        /// Overwrites any entry a cell already has.
        /// </summary>
        private void _SetObjectPosTable(Vector3Int[] Pos)
        {
            for (int i = 0; i < Pos.Length; i++)
            {
                // Every cell ends up pointing at the same shared array.
                SetObjectPosTable[Pos[i]] = Pos;
            }
        }
        /// <summary>
        /// Returns the cell with the smallest x + y, taking the first one on ties; for a rectangle
        /// that is its bottom-left corner. The search starts from 1000, so an empty array, or one
        /// whose sums are all 1000 or more, gives (0, 0, 0).
        /// </summary>
        private Vector3Int GetMinPos(Vector3Int[] Pos)
        {
            int Index = 1000;
            Vector3Int pos = new Vector3Int();
            for(int i = 0; i < Pos.Length; i++)
            {
                var tempIndex = Pos[i].x + Pos[i].y;
                if (Index > tempIndex)
                {
                    Index = tempIndex;
                    pos.x = Pos[i].x;
                    pos.y = Pos[i].y;
                }
            }
            return pos;
        }

        /// <summary>
        /// Finds the saved record of the object covering pos by comparing its footprint's min
        /// corner with each record's PosX and PosY. It returns -1 when the cell is unregistered or
        /// no record matches.
        /// </summary>
        private int GetMapDataIndex(Vector3Int pos)
        {
            if (!SetObjectPosTable.ContainsKey(pos))
            {
                return -1;
            }
            var minPos = GetMinPos(SetObjectPosTable[pos]);

            for (int i = 0; i < PlayerMapData.objectDatas.Count; i++)
            {
                Vector3Int tempPos = new Vector3Int() { x = PlayerMapData.objectDatas[i].PosX, y = PlayerMapData.objectDatas[i].PosY ,z = 0};
                if (tempPos == minPos)
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Does nothing unless the cell belongs to a registered object that has a saved record.
        /// </summary>
        public void Delete(Vector3Int SelectPos)
        {
            if (!SetObjectPosTable.ContainsKey(SelectPos))
            {
                return;
            }
            int index = GetMapDataIndex(SelectPos);

            if (index == -1)
            {
                return;
            }

            // Erasing first leaves the cells empty on SetObjectField. The refresh that follows
            // then returns them to DefaultSelect instead of keeping the impossible tint that
            // SetTiles just painted.
            SetTiles(SetObjectPosTable[SelectPos], null);
            GridTileRefresh(SetObjectPosTable[SelectPos]);
            // Every cell of the footprint is removed, so none of them can find a later object.
            foreach (var cell in SetObjectPosTable[SelectPos])
            {
                // The loop walks the footprint array and not the dictionary, so removing keys
                // inside it is allowed.
                SetObjectPosTable.Remove(cell);
            }
            PlayerMapData.objectDatas.RemoveAt(index);
            PointAndClickGameManager.Get.DataManager.PlayerDataSave();
        }
        /// <summary>
        /// Clears the cell table and replays every saved object through SetTiles(SetTile). Each
        /// replay also ends placement mode and hides the grid.
        /// </summary>
        public void Initialize()
        {
            SetObjectPosTable = new Dictionary<Vector3Int, Vector3Int[]>();
            var mapData = PlayerMapData.objectDatas;
            for(int i=0;i < mapData.Count; i++)
            {
                SetTiles(mapData[i]);
            }
            
            
        }

        void ObjectStatusPopActivate(int objectIndex, SetTile tile = null)
        {
            PointAndClickGameManager.Get.PAC_InGame.InGameUIPage.ObjectStatusPopActivate(objectIndex,tile);
        }

        Vector3 MousePos
        {
            get
            {
                // Converts screen to world through the UI camera and forces z to tempZ.
                Vector3 tempVec = UI_Camera.Get.Camera.ScreenToWorldPoint(Input.mousePosition);
                tempVec.z = tempZ;
                return tempVec ;
            }
        }
        public float tempZ = 5;
        /// <summary>
        /// Gives the SetObjectField cell under the mouse, with z zeroed to match how footprint
        /// cells are stored.
        /// </summary>
        Vector3Int SetObjectFieldMousePos
        {
            get
            {
                var tempPos = MousePos;
                tempPos.z = 10;
                var tempVec = SetObjectField.WorldToCell(tempPos);
                tempVec.z = 0;
                return tempVec;
            }
        }
        /// <summary>
        /// Read from the selector's position, which Update moves to the mouse just before Check
        /// reads it.
        /// </summary>
        Vector3Int GridFieldMousePos
        {
            get
            {
                return GridField.WorldToCell(SelectorField.transform.position);
            }
        }
        /// <summary>
        /// Input is ignored while the pointer is over UI. In placement mode a click counts only
        /// when Check passed this frame, and the steps run as place, then save, then clear
        /// SetObject, the order DataSave needs. Outside placement mode, a click on an occupied cell
        /// opens the status pop-up with that object's TileIndex and record.
        /// </summary>
        private void Update()
        {

            if (!PointAndClickGameManager.Get.Mouse.OnMouseOvect_InUI)
            {
                if (Activate)
                {
                    SelectorField.transform.position = MousePos;
                    SetPossible = Check();
                    if (SetPossible)
                    {
                        if (Input.GetMouseButtonDown(0))
                        {
                            SetTiles();
                            DataSave();
                            PointAndClickGameManager.Get.PAC_InGame.SetObject = null;
                        }
                    }
                }
                else
                {
                    if (Input.GetMouseButtonDown(0))
                    {
                        if (SetObjectField.HasTile(SetObjectFieldMousePos))
                        {
                            ObjectStatusPopActivate(PlayerMapData.objectDatas[GetMapDataIndex(SetObjectFieldMousePos)].TileIndex, PlayerMapData.objectDatas[GetMapDataIndex(SetObjectFieldMousePos)]);
                        }
                    }
                }
            }
            #region GridField color change
            // Runs every frame in any mode, so the grid fades in and out smoothly.
            GridField.color = Color.Lerp(GridField.color, TargetGridFieldColor, Time.deltaTime * GridFieldColorChangeSpeed);
            #endregion
        }


    }

}

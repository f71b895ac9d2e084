/*
 * Base slot inside a DownMenu. Initialize takes the tile at index AnimalID in the grid system's
 * tile table, sets its sprite as the thumbnail and fits it into 100 units. It then copies Contents
 * into DynamicText by position and links SlotButton back to this slot so clicks reach Activate.
 * Activate is an empty hook for subclasses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using GarriVel;

namespace PointAndClick
{
    public class SlotBasic : Statemachine
    {
        public Image Thumnail;
        public DownMenu downMenu;
        public SlotButton SlotButton;
        public BasicAnimalData ObjectData;
        public Transform ObjectThumbnail;

        public List<int> Contents = new List<int>();

        public List<TextSetElements> DynamicText = new List<TextSetElements>();

        /// <summary>
        /// Returns null when AnimalID is not below the table length.
        /// </summary>
        protected TileBase SetTileBase
        {
            get
            {
                if (((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetTileTable.TileBases.Length > ObjectData.AnimalID)
                {
                    return ((InGamePage)PointAndClickGameManager.Get.PAC_InGame.InGamePage).gridSystem.SetTileTable.TileBases[ObjectData.AnimalID];
                }
                else
                    return null;
            }
        }

        protected InGameUIPage InGameUIPage => downMenu.InGameUIPage;
        protected PAC_InGame PAC_InGame => downMenu.InGameUIPage.PAC_InGame;

        public virtual void Initialize()
        {
            if (Thumnail && SetTileBase)
            {
                TileData td = new TileData();
                // Tile data is read at the origin with no tilemap.
                SetTileBase.GetTileData(Vector3Int.zero, null, ref td);
                if (td.sprite)
                {
                    Thumnail.sprite = td.sprite;
                    Vector2 size = td.sprite.rect.size;
                    // x and y are references into size; when the sprite is taller, they are
                    // swapped so that x always refers to the longer side. For a 50×200 sprite,
                    // scale is 0.5, so size becomes (25, 100); for 200×50 it becomes (100, 25).
                    ref float x = ref size.x;
                    ref float y = ref size.y;
                    if(x < size.y)
                    {
                        x = ref size.y;
                        y = ref size.x;
                    }
                    float scale = 100f / x;
                    x = 100f;
                    y = y * scale;
                    Thumnail.rectTransform.sizeDelta = size;
                }
            }
            // Codes beyond the number of text elements are ignored, and text elements beyond the
            // number of codes keep their old code.
            for (int i = 0; i < Contents.Count; i++)
            {
                if(DynamicText.Count > i)
                {
                    DynamicText[i].TextCode = Contents[i];
                    DynamicText[i].Initialize();
                }
            }
            // SlotButton must be assigned, since clicks reach Activate only through this link.
            SlotButton.SlotBasic = this;
        }

        public virtual void Activate()
        {

        }
    }
}

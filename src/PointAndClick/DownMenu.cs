/*
 * Bottom menu that fills its content area with one slot per entry of the current animal group.
 * When it becomes active, it removes every existing child of ContentsArea and clones the hidden
 * TemplateSlot once per entry. It gives each clone this menu, its animal data and the text codes
 * from SlotTextSet, then calls the clone's Initialize. Subclasses change only which text codes
 * each slot gets. When the menu is deactivated, it destroys its own GameObject, so each activation
 * needs a fresh instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GarriVel;

namespace PointAndClick
{
    public class DownMenu : Statemachine
    {
        public InGameUIPage InGameUIPage;
        public Transform ContentsArea;
        public SlotBasic TemplateSlot;

        /// <summary>
        /// If no text manager exists yet, it finds a PointAndClickTextManager in the scene and
        /// initializes it before casting the shared instance.
        /// </summary>
        protected PointAndClickTextManager PointAndClickTextManager
        {
            get
            {
                if(TextManager.Get == null)
                {
                    FindObjectOfType<PointAndClickTextManager>().Initialized();
                }
                return (PointAndClickTextManager)TextManager.Get;
            }
        }
        protected AnimalDataTable SetObjectData => PointAndClickGameManager.Get.AnimalDataTable;
        private List<BasicAnimalData> _NowObjectGroup = null;
        /// <summary>
        /// Built once and cached, so a later change to NowObjectGroupIndex does not rebuild the
        /// list. With index 0 it keeps entries whose AnimalID is a multiple of 100, for example 300
        /// but not 305. Any other index yields an empty list.
        /// </summary>
        protected List<BasicAnimalData> NowObjectGroup
        {
            get
            {
                if (_NowObjectGroup == null)
                {
                    var arr = new List<BasicAnimalData>();
                    var tableData = SetObjectData.TableData.basicAnimalDatas;
                    if(NowObjectGroupIndex == 0)
                    {
                        for (int i = 0; i < tableData.Count; i++)
                        {
                            if (tableData[i].AnimalID % 100 == 0)
                            {
                                arr.Add(tableData[i]);
                            }
                        }
                    }
                    _NowObjectGroup = arr;
                }
                return _NowObjectGroup;
            }
        }
        protected int NowObjectGroupIndex = 0;
        protected virtual int SlotCount => NowObjectGroup.Count;

        protected virtual void Initialize()
        {
            // The template stays inactive itself; only its clones are switched on below.
            if (TemplateSlot.gameObject.activeSelf)
                TemplateSlot.gameObject.SetActive(false);
            // Children are gathered first and then destroyed in a separate pass.
            var li = new List<GameObject>();
            for (int i = 0; i < ContentsArea.childCount; i++)
            {
                li.Add(ContentsArea.GetChild(i).gameObject);
            }
            for (int i = 0; i < li.Count; i++)
            {
                Destroy(li[i]);
            }
            for (int i = 0; i < SlotCount; i++)
            {
                GameObject obj = Instantiate(TemplateSlot.gameObject);
                // After reparenting, scale and position are reset so each clone starts at the
                // content area's origin at scale 1.
                obj.transform.SetParent(ContentsArea);
                obj.transform.localScale = Vector3.one;
                obj.transform.localPosition = Vector3.zero;
                obj.SetActive(true);
                obj.GetComponent<SlotBasic>().downMenu = this;
                obj.GetComponent<SlotBasic>().ObjectData = NowObjectGroup[i];
                obj.GetComponent<SlotBasic>().Contents = SlotTextSet(NowObjectGroup[i]);
                obj.GetComponent<SlotBasic>().Initialize();
            }
        }

        /// <summary>
        /// The base menu gives slots no text codes; SetMenu and UpgradeMenu return codes in the
        /// order their slots' text elements expect.
        /// </summary>
        protected virtual List<int> SlotTextSet(BasicAnimalData basicAnimalData)
        {
            return new List<int>();
        }

        protected override void aChange()
        {
            base.aChange();
            Initialize();
        }
        protected override void dChange()
        {
            base.dChange();
            Destroy(gameObject);
        }

    }
}

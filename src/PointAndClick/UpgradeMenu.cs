/*
 * Upgrade-mode bottom menu; each slot gets three text codes in order: name, basic text and info
 * text, placed by position into the slot's DynamicText.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class UpgradeMenu : DownMenu
    {
        protected override List<int> SlotTextSet(BasicAnimalData basicAnimalData)
        {
            var list = new List<int>();
            list.Add(basicAnimalData.AnimalNameCode);
            list.Add(basicAnimalData.AnimalBasicTextCode);
            list.Add(basicAnimalData.AnimalInfoTextCode);
            return list;
        }
    }
}

/*
 * Set-mode bottom menu; each slot receives the animal's name code and then its info text code,
 * matching SetSlot's name-then-info text order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace PointAndClick
{
    public class SetMenu : DownMenu
    {
        protected override List<int> SlotTextSet(BasicAnimalData basicAnimalData)
        {
            var list = new List<int>();
            list.Add(basicAnimalData.AnimalNameCode);
            list.Add(basicAnimalData.AnimalInfoTextCode);
            return list;
        }
    }
}

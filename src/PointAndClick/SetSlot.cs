/*
 * Set-menu slot that binds its name and info text elements and opens the object status popup for
 * its animal when clicked.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GarriVel;

namespace PointAndClick
{
    public class SetSlot : SlotBasic
    {
        public TextSetElements ObjectName;
        public TextSetElements ObjectInfo;

        public override void Initialize()
        {
            // Replaces any inspector list with the assigned elements in name-then-info order, so
            // Contents[0] and Contents[1] land on them by position.
            DynamicText = new List<TextSetElements>();
            if (ObjectName)
                DynamicText.Add(ObjectName);
            if (ObjectInfo)
                DynamicText.Add(ObjectInfo);
            base.Initialize();
        }

        public override void Activate()
        {
            base.Activate();
            // Passes the AnimalID as the object index and no tile.
            PAC_InGame.InGameUIPage.ObjectStatusPopActivate(ObjectData.AnimalID);
        }
    }
}

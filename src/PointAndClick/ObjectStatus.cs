/*
 * Records one animal's ID together with its BuyCost, UpgradeCost, UsingCost and GetMoney totals,
 * each a TotalMoney. The record can be written as a five-element string array or as one '@'-joined
 * string. The SetData overload that takes each form reads it back and replaces all four totals
 * with fresh instances.
 */
using GarriVel;
using System;
using UnityEngine;
using TMPro;
using PointAndClick;

namespace PointAndClick
{
    [Serializable]
    public class ObjectStatus
    {
        public int AnimalID;
        public TotalMoney BuyCost = new TotalMoney();
        public TotalMoney UpgradeCost = new TotalMoney();
        public TotalMoney UsingCost = new TotalMoney();
        public TotalMoney GetMoney = new TotalMoney();
        
        public string[] ToArrayString()
        {
            return new string[] { AnimalID.ToString(), BuyCost.ToString(), UpgradeCost.ToString(), UsingCost.ToString(), GetMoney.ToString() };
        }

        public override string ToString()
        {
            // Uses the same field order as ToArrayString. The string reads back through
            // SetData(string) only if no TotalMoney text contains '@'.
            return "" + AnimalID.ToString() + "@" + BuyCost.ToString()+ "@" + UpgradeCost.ToString() + "@" + UsingCost.ToString()+ "@" + GetMoney.ToString();
        }

        public void SetData(string a)
        {
            // Fewer than five parts throws IndexOutOfRangeException, and extra parts are ignored.
            string[] toArr = a.Split('@');
            AnimalID = int.Parse(toArr[0]);

            BuyCost = new TotalMoney();
            BuyCost.SetData(toArr[1]);
            UpgradeCost = new TotalMoney();
            UpgradeCost.SetData(toArr[2]);
            UsingCost = new TotalMoney();
            UsingCost.SetData(toArr[3]);
            GetMoney = new TotalMoney();
            GetMoney.SetData(toArr[4]);
        }

        /// <summary>
        /// Reads the array form made by ToArrayString, with the same five-field order and the same
        /// limits.
        /// </summary>
        public void SetData(string[] a)
        {
            AnimalID = int.Parse(a[0]);

            BuyCost = new TotalMoney();
            BuyCost.SetData(a[1]);
            UpgradeCost = new TotalMoney();
            UpgradeCost.SetData(a[2]);
            UsingCost = new TotalMoney();
            UsingCost.SetData(a[3]);
            GetMoney = new TotalMoney();
            GetMoney.SetData(a[4]);
        }
    }
}

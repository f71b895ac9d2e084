/*
 * Holds an animal's upgrade costs: an ID string plus ten upgrade lines, each wrapping one Money
 * cost.
 */
using System;
using UnityEngine;
using TMPro;
using PointAndClick;

namespace PointAndClick
{
    [Serializable]
    public class AnimalUpgradeTable
    {
        public string AnimalID = "";
        public AnimalUpgradeLine[] animalUpgradeLines = new AnimalUpgradeLine[10];
        
    }

    [Serializable]
    public class AnimalUpgradeLine
    {
        public Money Cost = new Money();
    }
}

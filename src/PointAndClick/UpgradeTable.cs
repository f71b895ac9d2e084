/*
 * Editor-creatable asset of upgrade lines. Each line ties one ObjectData to an ordered list of
 * upgrade steps, and each step holds a cost, a batch count, money gained and automatic money
 * gained.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PointAndClick
{
    [CreateAssetMenu(fileName = "UpgradeTable", menuName = "ScriptableObject/UpgradeTable")]
    public class UpgradeTable : UnityEngine.ScriptableObject
    {
        public List<UpgradeLine> upgradeLines = new List<UpgradeLine>();
    }
    [System.Serializable]
    public class UpgradeLine
    {
        public ObjectData ObjectData;
        public List<UpgradeData> upgradeDatas;
    }
    [System.Serializable]
    public class UpgradeData
    {
        /// <summary>
        /// Money fields start as fresh instances, so a newly added step has no null amounts.
        /// </summary>
        public Money Cost = new Money();
        public int BatchEa;
        public Money GetMoney = new Money();
        public Money AutoGetMoney = new Money();
    }
}

/*
 * Player save record that adds the held money and the map data to the base player data.
 */
using UnityEngine;
using System;

namespace PointAndClick
{
    [System.Serializable]
    public class PlayerSaveData : GarriVel.PlayerData
    {
        public TotalMoney HaveMoney = new TotalMoney();
        public MapData MapData = new MapData();
    }
}

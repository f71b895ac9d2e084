/*
 * Gives the base SoundManager the OptionData owned by the current game manager's data manager.
 */
using GarriVel;
using UnityEngine;

namespace PointAndClick
{
    public class PointAndClickSoundManager : SoundManager
    {
        public override OptionData OptionData => PointAndClickGameManager.DataManager.OptionData;
        PointAndClickGameManager PointAndClickGameManager => PointAndClickGameManager.Get;
    }
}

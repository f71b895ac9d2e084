/*
 * Serializable option settings that add a language code to the base OptionData. The copy
 * constructor copies BGM, master volume, option volume and language, so a caller can keep an
 * independent snapshot.
 */
using GarriVel;
using UnityEngine;

namespace PointAndClick
{
    [System.Serializable]
    public class PointAndClickOptionData: OptionData
    {
        public int Language;

        public PointAndClickOptionData()
        {

        }
        public PointAndClickOptionData(PointAndClickOptionData a)
        {
            this.BGM = a.BGM;
            this.MasterVolume = a.MasterVolume;
            this.OptionVolume = a.OptionVolume;
            this.Language = a.Language;
        }
    }
}

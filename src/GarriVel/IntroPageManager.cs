/*
 * Page manager for the intro stage that only appends "/IntroPage" to the inherited prefab path.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace GarriVel
{
    public class IntroPageManager :  PageManger
    {
        protected override string PreDirectoryPath => base.PreDirectoryPath + "/IntroPage";
    }
}

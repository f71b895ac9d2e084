/*
 * Page manager for the in-game stage that only appends "/InGamePage" to the inherited prefab path.
 */
using UnityEngine;
namespace GarriVel
{
    public class InGamePageManager : PageManger
    {
        protected override string PreDirectoryPath => base.PreDirectoryPath + "/InGamePage";
    }
}

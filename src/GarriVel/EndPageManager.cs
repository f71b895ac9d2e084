/*
 * Page manager for the end stage that only appends "/EndPage" to the inherited prefab path.
 */
using UnityEngine;
namespace GarriVel
{
    public class EndPageManager : PageManger
    {
        protected override string PreDirectoryPath => base.PreDirectoryPath + "/EndPage";
    }
}

/*
 * Slot for the upgrade menu that adds nothing to SlotBasic's behaviour.
 */
using UnityEngine;

namespace PointAndClick
{
    public class UpgradeSlot : SlotBasic
    {
    }
}

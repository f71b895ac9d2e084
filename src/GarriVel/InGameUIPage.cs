/*
 * UI page for the in-game stage that adds nothing to UI_Page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    public class InGameUIPage : UI_Page
    {
    }
}

/*
 * UI page for the end stage that adds nothing to UI_Page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    public class EndUIPage : UI_Page
    {
    }
}

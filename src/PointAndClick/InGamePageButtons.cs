/*
 * Base for in-game page buttons; it reaches its InGameUIPage by casting UI_Parents and reaches
 * PAC_InGame through that page.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GarriVel;

namespace PointAndClick
{
    public class InGamePageButtons : BasicButton
    {
        public InGameUIPage InGameUIPage => (InGameUIPage)UI_Parents;
        protected PAC_InGame PAC_InGame => InGameUIPage.PAC_InGame;
    }
}

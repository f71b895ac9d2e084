/*
 * On click, runs any Actiavte subscribers first, then closes its pop-up page.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PopSimplerCloseButton : PopCloseButton
    {
        public override void Click(PointerEventData eventData)
        {
            base.Click(eventData);
            Close();
        }
    }
}

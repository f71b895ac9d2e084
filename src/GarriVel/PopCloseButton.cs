/*
 * Closes its pop-up: PopPage casts UI_Parents, which throws if that page is not a PopPage, and
 * Close calls its PopClose.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PopCloseButton :BasicButton
    {
        public virtual PopPage PopPage
        {
            get
            {
                return (PopPage)UI_Parents;
            }
        }
        public virtual void Close()
        {
            PopPage.PopClose();
        }
    }
}

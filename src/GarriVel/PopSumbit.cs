/*
 * Submits its pop-up: PopPage casts UI_Parents, which throws if that page is not a PopPage, and
 * Sumbit calls its PopSumbit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PopSumbit : BasicButton
    {
        public virtual PopPage PopPage
        {
            get
            {
                return (PopPage)UI_Parents;
            }
        }
        public virtual void Sumbit()
        {
            PopPage.PopSumbit();
        }
    }
}

/*
 * Button tied to a UI_Page; both the getter and the setter copy the page into UI_Parents, so an
 * inspector-set _UI_Page is synced on first read.
 */
using UnityEngine;
using UnityEngine.EventSystems;
namespace GarriVel
{
    public class PageButton : BasicButton
    {
        public UI_Page _UI_Page;
        public virtual UI_Page UI_Page
        {
            get
            {
                UI_Parents = _UI_Page;
                return _UI_Page;
            }
            set
            {
                UI_Parents = value;
                _UI_Page = value;
            }
        }
    }
}

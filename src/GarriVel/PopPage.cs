/*
 * Popup page owned by a UI_Page. On activation it adds its close and submit buttons, when set, to
 * BasicButtons before the base activation runs. Both actions ask the owning UI_Page to close this
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    public class PopPage : UI_BasicPage
    {
        public UI_Page UI_Page;
        /// <summary>
        /// 자식번호
        /// </summary>
        public int ChildNumber = -1;
        /// <summary>
        /// 팝업번호
        /// </summary>
        public int PopNumber = -1;
        public PopCloseButton PopCloseButton;

        public PopSumbit PopSumbitButton;
        protected override void aChange()
        {
            if (PopCloseButton)
            {
                BasicButtons.Add(PopCloseButton);
            }
            if (PopSumbitButton)
            {
                BasicButtons.Add(PopSumbitButton);
            }
            base.aChange();
        }
        /// <summary>
        /// Virtual so subclasses can act before closing. By default, submit and close behave the
        /// same.
        /// </summary>
        public virtual void PopSumbit()
        {
            UI_Page.PopClose(this);
        }
        public virtual void PopClose()
        {
            UI_Page.PopClose(this);
        }
    }
}

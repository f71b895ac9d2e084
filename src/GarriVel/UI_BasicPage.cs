/*
 * A fading page that owns a list of buttons. Each time aChange runs, it points every button's
 * UI_Parents at itself, so list entries must be non-null.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace GarriVel
{
    public class UI_BasicPage : UI_Basic
    {
        public List<BasicButton> BasicButtons = new List<BasicButton>();
        protected virtual void ButtonInitialize()
        {
            for (int i =0; i<BasicButtons.Count;++i)
            {
                BasicButtons[i].UI_Parents = this;
            }
        }
        protected override void aChange()
        {
            base.aChange();
            ButtonInitialize();
        }
    }
}

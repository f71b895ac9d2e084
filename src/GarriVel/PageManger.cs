/*
 * A Statemachine that owns one in-game page and one UI page for a stage. When it activates, it
 * destroys any previous instances and instantiates both from their prefabs. It places them under
 * the game manager's InGameContentsArea and UIContentsArea, adds them to Child and activates them,
 * so they receive Process calls through this node. When it deactivates, it destroys both, removes
 * them from Child and clears the references. Enabling and disabling the component drives these
 * transitions. In edit mode, DestroyImmediate is used because Unity's deferred Destroy is not
 * allowed outside play mode.
 */
using UnityEngine;
namespace GarriVel
{
    public class PageManger : Statemachine
    {
        public Page Pre_UI_Page;
        public Page Pre_InGamePage;
        public Page UI_Page;
        public Page InGamePage;
        /// <summary>
        /// Subclasses append a stage folder. For example, with a PrefabPath of "Prefabs", the intro
        /// manager yields "Prefabs/IntroPage".
        /// </summary>
        protected virtual string PreDirectoryPath { get => GameManagerBasic.Get.PrefabPath; }
        public virtual void E_Initialize(bool Edit = false)
        {

        }
        protected override void aChange()
        {
            base.aChange();
            // Any page left from an earlier activation is destroyed first, so only one in-game
            // page exists after re-entry.
            if (InGamePage)
            {
                if (GameManagerBasic.Get.Edit)
                {
                    DestroyImmediate(InGamePage.gameObject);
                }
                else
                {
                    Destroy(InGamePage.gameObject);
                }
            }
            InGamePage = Object.Instantiate(Pre_InGamePage);
            InGamePage.PageManger = this;
            // SetParent keeps world position by default, so the local position and scale are reset
            // afterwards to place the page at the area's origin at unit scale.
            InGamePage.transform.SetParent(GameManagerBasic.Get.InGameContentsArea);
            InGamePage.transform.localPosition = Vector3.zero;
            InGamePage.transform.localScale = Vector3.one;
            ChildAdd(InGamePage);

            if (UI_Page)
            {
                if(GameManagerBasic.Get.Edit)
                {
                    DestroyImmediate(UI_Page.gameObject);
                }
                else
                {
                    Destroy(UI_Page.gameObject);
                }
            }
            UI_Page = Object.Instantiate(Pre_UI_Page);
            UI_Page.PageManger = this;
            UI_Page.transform.SetParent(GameManagerBasic.Get.UIContentsArea);
            // Makes the UI page the same size as the UI contents area before it is positioned.
            UI_Page.GetComponent<RectTransform>().sizeDelta = GameManagerBasic.Get.UIContentsArea.GetComponent<RectTransform>().sizeDelta;
            UI_Page.transform.localPosition = Vector3.zero;
            UI_Page.transform.localScale = Vector3.one;
            ChildAdd(UI_Page);
        }
        /// <summary>
        /// Destroys both pages, takes them out of Child so they are no longer processed, and clears
        /// the references, so a later activation starts fresh.
        /// </summary>
        protected override void dChange()
        {
            base.dChange();
            if (InGamePage)
            {
                if (GameManagerBasic.Get.Edit)
                {
                    DestroyImmediate(InGamePage.gameObject);
                }
                else
                {
                    Destroy(InGamePage.gameObject);
                }
                Child.Remove(InGamePage);
                InGamePage = null;
            }

            if (UI_Page)
            {
                if (GameManagerBasic.Get.Edit)
                {
                    DestroyImmediate(UI_Page.gameObject);
                }
                else
                {
                    Destroy(UI_Page.gameObject);
                }
                Child.Remove(UI_Page);
                UI_Page = null;
            }
        }
        /// <summary>
        /// Overload for Page children. It adds the page, then activates it, so the page's
        /// activation hook runs once it is already listed in Child.
        /// </summary>
        protected virtual void ChildAdd(Page a)
        {
            base.ChildAdd(a);
            a.MyState = STATE.ACTIVATE;
        }

        /// <summary>
        /// Because ChangeState ignores a repeat of the current state, enabling an already active
        /// manager does not rebuild its pages.
        /// </summary>
        private void OnEnable()
        {
            MyState = STATE.ACTIVATE;
        }

        private void OnDisable()
        {
            MyState = STATE.DEACTIVATE;
        }
    }
}

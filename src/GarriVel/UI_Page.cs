/*
 * UI page that hosts popups between two full-screen layers. On activation it creates whichever of
 * three layers are missing, as siblings under the page's parent: a black BackGround behind
 * everything, a PopArea and a clear FrontPage on top. BackGround and FrontPage join Child so they
 * are processed with the page. A popup is opened by writing SelectPop with a 1-based index into
 * PrePopPages. The instance goes under PopArea, is stored in LivePopPages under that number, and
 * is added as a child and activated. PopClose undoes all of this, and OnDestroy removes the three
 * sibling layers, since they are not children of the page.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GarriVel
{
    public class UI_Page : UI_BasicPage
    {
        /// <summary>
        /// 뒷배경
        /// </summary>
        public UI_Basic BackGround;
        /// <summary>
        /// 앞 배경;
        /// </summary>
        public UI_Basic FrontPage;
        /// <summary>
        /// 게시될 수 있는 페이지들
        /// </summary>
        public List<PopPage> PrePopPages = new List<PopPage>();
        /// <summary>
        /// 살아있는 팝업 페이지들
        /// </summary>
        public Dictionary<int, PopPage> LivePopPages = new Dictionary<int, PopPage>();
        /// <summary>
        /// 새팝업을 슬롯에 만들어 주는 부분이 있는 곳입니다.
        /// </summary>
        public Transform PopArea;
        /// <summary>
        /// After a popup opens, this holds its number, so writing the same number again has no
        /// effect until PopClose resets it to 0.
        /// </summary>
        int _SelectPop = 0;
        public int SelectPop 
        { 
            get => _SelectPop; 
            set 
            {
                if (SelectPop != value)
                {
                    // Worked example with 3 prefabs: a value of 2 opens PrePopPages[1], while 4 or
                    // 0 fail the range check and reset the selection to 0. A number that is
                    // already open leaves the selection unchanged.
                    if (PrePopPages.Count > (value - 1) && ((value - 1) >= 0))
                    {
                        if (!LivePopPages.ContainsKey(value))
                        {
                            LivePopPages.Add(value, PopUp(PrePopPages[value - 1]));
                            LivePopPages[value].PopNumber = value;
                            _SelectPop = value;
                        }
                    }
                    else
                    {
                        _SelectPop = 0;
                    }
                }
            } 
        }

        /// <summary>
        /// The new popup is made the last sibling so it draws above other popups in PopArea.
        /// ChildNumber records Child.Count before the add, which is its index at that moment, and
        /// it is not updated after later removals. The reset to 0 here is overwritten by the
        /// SelectPop setter, which stores the number afterwards.
        /// </summary>
        private PopPage PopUp(PopPage popPage)
        {
            GameObject popns = GameObject.Instantiate(popPage.gameObject);
            popns.transform.SetParent(PopArea);
            popns.transform.localPosition = Vector3.zero;
            popns.transform.localScale = Vector3.one;
            popns.transform.SetAsLastSibling();
            popns.GetComponent<PopPage>().UI_Page = this;
            popns.GetComponent<PopPage>().ChildNumber = Child.Count;
            ChildAdd(popns.GetComponent<PopPage>());
            // The popup is activated after it is added, so its activation registers its buttons
            // while it is already a child.
            popns.GetComponent<PopPage>().MyState = STATE.ACTIVATE;
            _SelectPop = 0;
            return popns.GetComponent<PopPage>();
        }

        /// <summary>
        /// Resetting the selection lets the same popup number be opened again. A popup not opened
        /// through SelectPop keeps PopNumber -1 and is simply not found in LivePopPages.
        /// </summary>
        public void PopClose(PopPage popPage)
        {
            Child.Remove(popPage);
            if (LivePopPages.ContainsKey(popPage.PopNumber))
            {
                LivePopPages.Remove(popPage.PopNumber);
            }
            GameObject.Destroy(popPage.gameObject);
            _SelectPop = 0;
        }


        /// <summary>
        /// Each layer is anchored from 0 to 1 with a zero sizeDelta, so it stretches over the
        /// parent. The two image layers have blocksRaycasts off so they never catch clicks. Because
        /// BackGround is moved first and then PopArea and FrontPage are each moved last, FrontPage
        /// ends up above PopArea.
        /// </summary>
        protected override void aChange()
        {
            base.aChange();
            if(BackGround == null)
            {
                BackGround = UI_Basic.UI_Page_Create("BackGround");
                BackGround.transform.SetParent(this.transform.parent);
                BackGround.transform.localScale = Vector3.one;
                BackGround.GetComponent<RectTransform>().anchorMin = Vector2.zero;
                BackGround.GetComponent<RectTransform>().anchorMax = Vector2.one;
                BackGround.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                BackGround.gameObject.AddComponent<Image>();
                BackGround.GetComponent<Image>().color = Color.black;
                BackGround.CanvasGroup.blocksRaycasts = false;

                BackGround.transform.SetAsFirstSibling();
                ChildAdd(BackGround);
            }
            
            if (PopArea == null)
            {
                // PopArea is a plain RectTransform rather than a Statemachine, so it is not added
                // to Child.
                GameObject popArea = new GameObject("PopArea");
                popArea.AddComponent<RectTransform>();
                PopArea = popArea.transform;
                PopArea.SetParent(this.transform.parent);
                PopArea.transform.localScale = Vector3.one;
                PopArea.GetComponent<RectTransform>().anchorMin = Vector2.zero;
                PopArea.GetComponent<RectTransform>().anchorMax = Vector2.one;
                PopArea.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                PopArea.gameObject.layer = LayerMask.NameToLayer("UI");
                PopArea.SetAsLastSibling();
            }
            
            if(FrontPage == null)
            {
                FrontPage = UI_Basic.UI_Page_Create("FrontPage");
                FrontPage.transform.SetParent(this.transform.parent);
                FrontPage.transform.localScale = Vector3.one;
                FrontPage.GetComponent<RectTransform>().anchorMin = Vector2.zero;
                FrontPage.GetComponent<RectTransform>().anchorMax = Vector2.one;
                FrontPage.GetComponent<RectTransform>().sizeDelta = Vector2.zero;
                FrontPage.gameObject.AddComponent<Image>();
                FrontPage.GetComponent<Image>().color = Color.clear;
                FrontPage.CanvasGroup.blocksRaycasts = false;
                FrontPage.transform.SetAsLastSibling();
                ChildAdd(FrontPage);
            }
        }
        /// <summary>
        /// The three layers are siblings under the page's parent, not its children, so they must be
        /// destroyed explicitly here.
        /// </summary>
        private void OnDestroy()
        {
            if (BackGround != null)
            {
                Destroy(BackGround.gameObject);
            }
            if (PopArea != null)
            {
                Destroy(PopArea.gameObject);
                
            }
            if (FrontPage != null)
            {
                Destroy(FrontPage.gameObject);
                
            }
        }
    }
}

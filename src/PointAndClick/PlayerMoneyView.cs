/*
 * Shows the player's money as a paged list, one of five categories at a time. A fixed set of
 * MoneyElements rows is reused for every page. ListInitialize gives each row a text code and icon
 * number based on the category and page, then fills in the amount from the matching entry of the
 * selected money class. Category buttons reset the list to the first page and highlight the chosen
 * button, while the page buttons step within 0 to LastPage. Both kinds of button rebuild the list,
 * and aChange wires them and draws the first list.
 */
using UnityEngine;
using GarriVel;
using UnityEngine.UI;
using System.Collections.Generic;

namespace PointAndClick
{
    public class MoneyElements : MonoBehaviour
    {
        /// <summary>
        /// Adds a CanvasGroup on first access when the object has none, so the getter always finds
        /// one.
        /// </summary>
        private CanvasGroup CanvasGroup
        {
            get
            {
                if (!GetComponent<CanvasGroup>())
                {
                    gameObject.AddComponent<CanvasGroup>();
                }
                return GetComponent<CanvasGroup>();
            }
        }


        // 텍스트와 이미지를 들고있는단위
        public TextSetElements MoneyName; // 종류



        public TextSetElements HaveMoney; // 보유숫자
        public IconElements MoneyIcon;

    }

    public class MoneyList : MonoBehaviour
    {
    }


    public class PlayerMoneyViewPop : PopPage
    {
        public enum MONEYCATEGORY
        {
            CLASS_1,
            CLASS_2,
            CLASS_3,
            CLASS_4,
            CLASS_5
        }
        public MONEYCATEGORY NowCategory;

        /// <summary>
        /// Highlights only the chosen category's button, grays the rest, and starts the list at
        /// page 0.
        /// </summary>
        private void MoneyCategoryChange(MONEYCATEGORY a)
        {
            NowCategory = a;
            NowPage = 0;
            Class_1_button.GetComponent<Image>().color = Color.gray;
            Class_2_button.GetComponent<Image>().color = Color.gray;
            Class_3_button.GetComponent<Image>().color = Color.gray;
            Class_4_button.GetComponent<Image>().color = Color.gray;
            Class_5_button.GetComponent<Image>().color = Color.gray;

            switch(NowCategory)
            {
                case MONEYCATEGORY.CLASS_1:
                    Class_1_button.GetComponent<Image>().color = Color.white;
                    break;
                case MONEYCATEGORY.CLASS_2:
                    Class_2_button.GetComponent<Image>().color = Color.white;
                    break;
                case MONEYCATEGORY.CLASS_3:
                    Class_3_button.GetComponent<Image>().color = Color.white;
                    break;
                case MONEYCATEGORY.CLASS_4:
                    Class_4_button.GetComponent<Image>().color = Color.white;
                    break;
                case MONEYCATEGORY.CLASS_5:
                    Class_5_button.GetComponent<Image>().color = Color.white;
                    break;
            }
            ListInitialize();
        }
        public List<MoneyElements> MoneyElements = new List<MoneyElements>();
        public BasicButton Class_1_button;
        public BasicButton Class_2_button;
        public BasicButton Class_3_button;
        public BasicButton Class_4_button;
        public BasicButton Class_5_button;

        private void Class_1_Change()
        {
            MoneyCategoryChange(MONEYCATEGORY.CLASS_1);
        }
        private void Class_2_Change()
        {
            MoneyCategoryChange(MONEYCATEGORY.CLASS_2);
        }
        private void Class_3_Change()
        {
            MoneyCategoryChange(MONEYCATEGORY.CLASS_3);
        }
        private void Class_4_Change()
        {
            MoneyCategoryChange(MONEYCATEGORY.CLASS_4);
        }
        private void Class_5_Change()
        {
            MoneyCategoryChange(MONEYCATEGORY.CLASS_5);
        }

        /// <summary>
        /// Maps the categories in order to Data[0] through Data[4]; any other value falls back to
        /// Data[0].
        /// </summary>
        public Money SelectMoneyClass
        {
            get
            {
                switch (NowCategory)
                {
                    case MONEYCATEGORY.CLASS_1:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[0];
                    case MONEYCATEGORY.CLASS_2:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[1];
                    case MONEYCATEGORY.CLASS_3:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[2];
                    case MONEYCATEGORY.CLASS_4:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[3];
                    case MONEYCATEGORY.CLASS_5:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[4];
                    default:
                        return PointAndClickGameManager.Get.PlayerMoney.Data[0];
                }
            }
        }
        public int NowPage = 0;
        public TextSetElements NowPageText;
        public BasicButton NextPage;
        public BasicButton PrePage;
        /// <summary>
        /// Index of the last page of a category. A partial last page counts, so 25 entries at 10
        /// per page give page 2.
        /// </summary>
        private int LastPage => (PointAndClickGameManager.Get.PlayerMoney.Data[0].Arr.Length + MoneyElements.Count - 1) / MoneyElements.Count - 1;
        /// <summary>
        /// b true means back a page.
        /// </summary>
        private void PageMove(bool b)
        {
            // Steps only within 0 to LastPage. At either end the page stays the same and the list
            // is simply redrawn.
            if (b&&NowPage>0)
            {
                NowPage--;
            }
            else if(!b && NowPage < LastPage)
            {
                NowPage++;
            }
            
            ListInitialize();
        }
        private void NextPage_funtion()
        {
            PageMove(false);
        }
        private void PrevPage_funtion()
        {
            PageMove(true);  
        }

        /// <summary>
        /// Attaches the button handlers on each call, then fills the rows for the current category
        /// and page.
        /// </summary>
        protected override void aChange()
        {
            base.aChange();
            NextPage.Actiavte += NextPage_funtion;
            PrePage.Actiavte += PrevPage_funtion;

            Class_1_button.Actiavte += Class_1_Change;
            Class_2_button.Actiavte += Class_2_Change;
            Class_3_button.Actiavte += Class_3_Change;
            Class_4_button.Actiavte += Class_4_Change;
            Class_5_button.Actiavte += Class_5_Change;
            ListInitialize();
        }


        public void ListInitialize()
        {
            // Text codes run in blocks of Count per category, starting at MoneyClass_1_1, and
            // Count is taken from category 0 for all five. With Count 25 and 10 rows, CLASS_3 page
            // 1 gives the rows offsets 60 to 69 from the base code.
            int CodeTemp = (int)TextTemplateCode.MoneyClass_1_1;
            int Count = PointAndClickGameManager.Get.PlayerMoney.Data[0].Arr.Length;

            switch (NowCategory)
            {
                case MONEYCATEGORY.CLASS_2:
                    CodeTemp += Count;
                    break;
                case MONEYCATEGORY.CLASS_3:
                    CodeTemp += Count * 2;
                    break;
                case MONEYCATEGORY.CLASS_4:
                    CodeTemp += Count * 3;
                    break;
                case MONEYCATEGORY.CLASS_5:
                    CodeTemp += Count * 4;
                    break;
                default:
                    break;
            }
            CodeTemp += NowPage * MoneyElements.Count;

            for (int i = 0; i < MoneyElements.Count; i++)
            {
                // The name text and icon share one code, and the name is loaded before the blank
                // test reads it.
                MoneyElements[i].MoneyName.TextCode = CodeTemp + i;
                MoneyElements[i].MoneyIcon.IconNumber = CodeTemp + i;
                MoneyElements[i].MoneyName.Initialize();
                // An empty name marks an unused slot, and so does a slot past the category's end on a
                // partial last page; both are shown blank.
                if (MoneyElements[i].MoneyName.MyText == "" || NowPage * MoneyElements.Count + i >= Count)
                {
                    MoneyElements[i].MoneyName.MyText = "";
                    MoneyElements[i].HaveMoney.MyText = "";
                    MoneyElements[i].MoneyIcon.Initialize();
                }
                else
                {
                    // Reads the amount from the selected class at the row's absolute position in
                    // the category.
                    MoneyElements[i].HaveMoney.MyText = SelectMoneyClass.Arr[NowPage * MoneyElements.Count + i].ToString("N2");
                    MoneyElements[i].MoneyIcon.Initialize();
                }
            }
            // Pages are shown counting from 1.
            NowPageText.MyText =(NowPage +1).ToString();
            // A clear image hides a page button. Page 0 is checked first, so when it is also the
            // last page, Next still shows.
            if (NowPage <= 0)
            {
                PrePage.GetComponent<Image>().color = Color.clear;
                NextPage.GetComponent<Image>().color = Color.white;
            }
            else if (NowPage >= LastPage)
            {
                NextPage.GetComponent<Image>().color = Color.clear;
                PrePage.GetComponent<Image>().color = Color.white;
            }
            else
            {
                NextPage.GetComponent<Image>().color = Color.white;
                PrePage.GetComponent<Image>().color = Color.white;
            }
        }
    }
}

/*
 * Fills one currency row from MoneyCode and Money. The name text treats MoneyCode as a text
 * template code, the amount is written as custom text, and the icon uses MoneyCode as its number.
 * Both fields must be set before Initialize.
 */
using GarriVel;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace PointAndClick
{
    public class MoneyViewElement : MonoBehaviour
    {
        public int MoneyCode;
        public float Money;

        public IconElements Icon;
        public TextSetElements MoneyName;
        public TextSetElements MoneyText;

        GlobalTextTable TextTable => TextManager.Get.GlobalTextTable;
        int LanguageCode => TextManager.Get.NowSelectLanguage;

        public void Initialize()
        {
            if (MoneyName)
            {
                MoneyName.MyTextTemplate = (TextTemplateCode)MoneyCode;
                MoneyName.Initialize(); // Text출력
            }

            if (MoneyText)
            {
                MoneyText.MyTextTemplate = TextTemplateCode.CUSTOM;
                // Whole amounts print with no decimals and others with two, using current-culture
                // grouping. Example: 1500 becomes "1,500" and 2.5 becomes "2.50".
                if ((int)Money != Money)
                {
                    MoneyText.MyText = Money.ToString("N2");
                }
                else
                {
                    MoneyText.MyText = Money.ToString("N0");
                }
            }
           
            Icon.IconNumber = MoneyCode;
            Icon.Initialize();
        }
    }
}

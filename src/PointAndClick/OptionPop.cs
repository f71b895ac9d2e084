/*
 * Options popup that edits volumes and language live and then either saves or reverts them. On
 * open, aChange snapshots the current option data, hooks the buttons and loads the sliders from
 * SoundManager. Slider callbacks and language buttons write straight to SoundManager and the
 * option data. Submit saves those values to file. Close restores the snapshot through
 * OptionDataRefresh.
 */
using GarriVel;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace PointAndClick
{
    public class OptionPop : PopPage
    {
        /// <summary>
        /// Copy of the options taken when the page opens. PopClose restores it to undo unsaved
        /// edits.
        /// </summary>
        private PointAndClickOptionData tempOption;

        public Slider MasterSlider;
        public Slider BGMSlider;
        public Slider OptionSlider;

        public RectTransform Lnaguage_Select;
        public BasicButton EnglishButton;
        public BasicButton KoreanButton;
        public BasicButton ExitButton;

        /// <summary>
        /// Same lazy lookup as in LanguageButtons. If TextManager.Get is null, the scene's
        /// PointAndClickTextManager is initialized first.
        /// </summary>
        PointAndClickTextManager PointAndClickTextManager
        {
            get
            {

                if (TextManager.Get == null)
                {
                    FindObjectOfType<PointAndClickTextManager>().Initialized();
                }
                return ((PointAndClickTextManager)TextManager.Get);
            }
        }

        /// <summary>
        /// A missing slider reads as 0, so the matching volume would be set to 0.
        /// </summary>
        private float SliderValueGet(Slider s)
        {
            if (s)
            {
                return s.value;
            }
            return 0;
        }
        private void SliderValueSet(Slider s, float v)
        {
            if (s)
            {
                s.value = v;
            }
        }
        private void MasterSliderSet()
        {
            SliderValueSet(MasterSlider, SoundManager.Get.MasterVolume);
        }
        /// <summary>
        /// Meant as a slider callback. It copies the slider value into SoundManager at once, so the
        /// change is heard before submit.
        /// </summary>
        public void MasterVolume()
        {
            SoundManager.Get.MasterVolume = SliderValueGet(MasterSlider);
        }

        private void BGMSliderSet()
        {
            SliderValueSet(BGMSlider, SoundManager.Get.BGM);
        }
        public void BGMVolume()
        {
            SoundManager.Get.BGM = SliderValueGet(BGMSlider);
        }

        private void OptionSliderSet()
        {
            SliderValueSet(OptionSlider, SoundManager.Get.OptionVolume);
        }

        public void OptionVolume()
        {
            SoundManager.Get.OptionVolume = SliderValueGet(OptionSlider);
        }

        /// <summary>
        /// Pushes every field of data into SoundManager and the option data. It then re-runs text
        /// initialization so all registered texts show in the restored language.
        /// </summary>
        public void OptionDataRefresh(PointAndClickOptionData data)
        {

            SoundManager.Get.OptionVolume = data.OptionVolume;
            SoundManager.Get.BGM = data.BGM;
            SoundManager.Get.MasterVolume = data.MasterVolume;
            PointAndClickGameManager.Get.OptionData.Language = data.Language;
            PointAndClickTextManager.NowSelectLanguage = data.Language;
            PointAndClickTextManager.Initialized();
        }

        /// <summary>
        /// Saves whatever OptionData holds now, including live edits. tempOption is not applied on
        /// this path.
        /// </summary>
        public override void PopSumbit()
        {
            ((PointAndClickDataManager)PointAndClickGameManager.Get.DataManager).OptionDataSave();
            base.PopSumbit();
        }
        /// <summary>
        /// Cancels the live edits by reapplying the snapshot taken when the page opened.
        /// </summary>
        public override void PopClose()
        {
            OptionDataRefresh(tempOption);
            base.PopClose();
        }

        private void LanguageChangeButton(int lan, Transform t)
        {

            // Language codes used here are 1 for English and 2 for Korean, matching the default of
            // 2 in OptionDataCall. The option data keeps the choice, so submit saves it.
            PointAndClickGameManager.Get.OptionData.Language = lan;
            PointAndClickTextManager.NowSelectLanguage = lan;
            // Moves the selection marker under the chosen button and centres it there.
            Lnaguage_Select.SetParent(t);
            Lnaguage_Select.transform.localPosition = Vector3.zero;
            PointAndClickTextManager.Initialized();
        }
        private void EnglishChage()
        {
            LanguageChangeButton(1, EnglishButton.transform);
        }
        private void KoreanChange()
        {
            LanguageChangeButton(2, KoreanButton.transform);
        }

        protected override void aChange()
        {
            // Copies through the copy constructor rather than assigning the reference. Later edits
            // to OptionData then leave the snapshot unchanged.
            tempOption = new PointAndClickOptionData(PointAndClickGameManager.Get.OptionData);
            // Each open makes a new copy of this page and closing destroys it, so each handler is
            // added once per copy.
            KoreanButton.Actiavte += KoreanChange;
            EnglishButton.Actiavte += EnglishChage;
            ExitButton.Actiavte += PointAndClickGameManager.GameExit;
            // The sliders are loaded from SoundManager, not from tempOption, so they show the live
            // values.
            MasterSliderSet();
            BGMSliderSet();
            OptionSliderSet();

            base.aChange();
        }
    }
}

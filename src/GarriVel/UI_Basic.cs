/*
 * Fades a UI page in and out through its CanvasGroup alpha. It fades in over FadeInTime, holds
 * full alpha in STAY, and after FadeOut() fades to zero over FadeOutTime before switching the game
 * to NextGamepage. The public fields hold the durations, and the underscored fields count down.
 */
using UnityEngine;
namespace GarriVel
{
    public class UI_Basic : Page
    {
        public float FadeInTime = 2;
        protected float _FadeInTime = 2;
        public float StayTime = 3;
        protected float _StayTime = 1;
        public float FadeOutTime = 2;
        protected float _FadeOutTime = 2;
        /// <summary>
        /// Defaults to GAMEEND; subclasses override it to choose the next screen.
        /// </summary>
        protected virtual GameManagerBasic.GAMESTATE NextGamepage
        {
            get
            {
                return GameManagerBasic.GAMESTATE.GAMEEND;
            }
        }
        public void FadeOut()
        {
            MyFadeState = FADESTATE.FADEOUT;
            Debug.Log(this);
        }
        /// <summary>
        /// AddComponent runs Awake at once on the new active object, so the returned page is
        /// already on the UI layer.
        /// </summary>
        public static UI_Basic UI_Page_Create(string name)
        {
            GameObject obj = new GameObject(name);
            obj.AddComponent<RectTransform>();
            obj.AddComponent<UI_Basic>();
            return obj.GetComponent<UI_Basic>();
        }
        /// <summary>
        /// Adds a CanvasGroup on first use, so the fades always have one to drive.
        /// </summary>
        public CanvasGroup CanvasGroup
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
        protected override void aChange()
        {
            base.aChange();
            // Both fade countdowns restart here, so each showing fades for the times set.
            _FadeInTime = FadeInTime;
            _FadeOutTime = FadeOutTime;
        }
        protected override void FadeInProcess(float delta)
        {
            base.FadeInProcess(delta);
            if (_FadeInTime > 0)
            {
                _FadeInTime -= delta;
                // With FadeInTime 2 and a 0.5 s tick, the countdown drops to 1.5 and alpha becomes
                // (2 - 1.5) / 2 = 0.25; a FadeInTime of 0 goes straight to STAY without dividing.
                CanvasGroup.alpha = (FadeInTime - _FadeInTime) / FadeInTime;
            }
            else
            {
                // When the countdown runs out, alpha is pinned to 1 and the stay countdown is
                // loaded; UI_Basic itself leaves STAY only through FadeOut.
                MyFadeState = FADESTATE.STAY;
                CanvasGroup.alpha = 1;
                _StayTime = StayTime;
            }
        }
        protected override void FadeOutProcess(float delta)
        {
            base.FadeOutProcess(delta);
            if (_FadeOutTime > 0)
            {
                _FadeOutTime -= delta;
                // Alpha falls with the remaining share of the fade; 0.5 s left of 2 gives 0.25.
                CanvasGroup.alpha = _FadeOutTime / FadeOutTime;
            }
            else
            {
                // Runs on every tick after the fade ends, but the MyGameState setter ignores
                // repeats of the same state.
                GameManagerBasic.Get.MyGameState = NextGamepage;
            }
        }
        private void Awake()
        {
            gameObject.layer = LayerMask.NameToLayer("UI");
        }
    }
}

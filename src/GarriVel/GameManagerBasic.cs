/*
 * Runs the game as a state machine whose game state picks which of the intro, in-game and end page
 * managers is active. E_Initialize rebuilds the hierarchy: it clears the manager's children,
 * creates the three page managers, finds or creates the in-game camera, UI camera, text and sound
 * managers, and adds a UI content area to the canvas. In its aChange hook the manager loads saved
 * data, registers the pages and cameras as children and shows the page for the current state. Each
 * tick then advances the mouse helper and the play-time clock, and later changes to MyGameState
 * swap the visible page.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarriVel
{
    public class GameManagerBasic : Statemachine
    {
        public static GameManagerBasic Get;
        /// <summary>
        /// Awake clears this flag; while it is set, PageActivate also sets page states directly.
        /// </summary>
        public bool Edit = true;
        public Vector2 GameScreenSet=new Vector2(16,9);
        protected DataManager _DataManager;
        /// <summary>
        /// Created on first read, so it can be used before E_Initialize or aChange run.
        /// </summary>
        public virtual DataManager DataManager
        {
            get
            {
                if (_DataManager == null)
                {
                    _DataManager = new DataManager();
                }
                return _DataManager;
            }
        }
        /// <summary>
        /// Play time is split into days, hours, minutes and fractional seconds, and Timer keeps
        /// each one below its limit.
        /// </summary>
        public int PlayTimeD;
        public int PlayTimeH;
        public int PlayTimeM;
        public float PlayTimeS;
        /// <summary>
        /// Each field carries at most once per call. For example, 0d 23h 59m 59.9s plus 0.2 gives
        /// 0.1s, minutes 60 to 0, hours 24 to 0 and one more day. This relies on delta staying
        /// under 60 seconds.
        /// </summary>
        protected virtual void Timer(float delta)
        {
            PlayTimeS += delta;
            if (PlayTimeS >= 60)
            {
                PlayTimeS -= 60;
                PlayTimeM++;
            }
            if (PlayTimeM >= 60)
            {
                PlayTimeM -= 60;
                PlayTimeH++;
            }
            if (PlayTimeH >= 24)
            {
                PlayTimeH -= 24;
                PlayTimeD++;
            }
        }
        /// <summary>
        /// aProcess calls Mouse.Process on every tick, so Mouse has to be assigned before the
        /// manager runs.
        /// </summary>
        public MouseUtilty Mouse;
        public string AssetPath
        {
            get
            {
                return Application.dataPath;
            }
        }
        public string PrefabPath
        {
            get
            {
                return AssetPath + "/Prefab";
            }
        }
        /// <summary>
        /// 처음 상태값 불러오기
        /// </summary>
        /// <param name="Edit">에디터 작동여부</param>
        public void E_Initialize(bool Edit = false)
        {

            Get = this;

            // Children are collected first because DestroyImmediate removes them at once, which
            // would shift the indexes of a loop over transform.GetChild.
            List<GameObject> AllChild = new List<GameObject>();
            for (int i = 0; i < transform.childCount; i++)
                AllChild.Add(transform.GetChild(i).gameObject);
            for (int i = 0; i < AllChild.Count; i++)
            {
                // Destroy cannot be called outside play mode, so the editor path destroys
                // immediately.
                if (Edit)
                    DestroyImmediate(AllChild[i]);
                else
                    Destroy(AllChild[i]);
            }

            #region InGameScript

            // The Edit parameter shadows the Edit field here; each page manager gets its own child
            // object and is initialized with that parameter.
            GameObject ig = new GameObject("IntroManager");
            ig.transform.SetParent(transform);
            IntroPage = ig.AddComponent<IntroPageManager>();
            IntroPage.E_Initialize(Edit);

            ig = new GameObject("InGameManager");
            ig.transform.SetParent(transform);
            InGamePage = ig.AddComponent<InGamePageManager>();
            InGamePage.E_Initialize(Edit);



            ig = new GameObject("EndManager");
            ig.transform.SetParent(transform);
            EndPage = ig.AddComponent<EndPageManager>();
            EndPage.E_Initialize(Edit);
            // Reuses an InGameCamera already in the scene; the next lines read InGameCamera.Get,
            // so that static must be set by this point.
            if (!FindObjectOfType<InGameCamera>())
            {
                ig = new GameObject("InGameCameraManager");
                ig.AddComponent<InGameCamera>();
            }
            FindObjectOfType<InGameCamera>().E_Initialize(Edit);
            InGameCamera.Get.SetScreenSize(Edit);
            InGameCamera.Get.transform.SetParent(transform);
            InGameCamera.Get.transform.localPosition = Vector3.zero;
            InGameCamera.Get.transform.localScale = Vector3.one;
            // Kept across calls once assigned, and not parented to the manager.
            if (InGameContentsArea == null)
            {
                ig = new GameObject("InGameContentsArea");
                InGameContentsArea = ig.transform;
            }

            // The UI camera has to be initialized before the content area below, because that area
            // is parented to UI_Camera.Get.Canvas.
            if (!FindObjectOfType<UI_Camera>())
            {
                ig = new GameObject("UI_CameraManager");
                ig.AddComponent<UI_Camera>();
            }
            FindObjectOfType<UI_Camera>().E_Initialize(Edit);
            UI_Camera.Get.SetScreenSize(Edit);
            UI_Camera.Get.transform.SetParent(transform);
            UI_Camera.Get.transform.localPosition = Vector3.zero;
            UI_Camera.Get.transform.localScale = Vector3.one;



            if (!FindObjectOfType<TextManager>())
            {
                ig = new GameObject("TextManager");
                ig.AddComponent<TextManager>();
            }
            FindObjectOfType<TextManager>().E_Initialize(Edit);
            if (!FindObjectOfType<SoundManager>())
            {
                ig = new GameObject("SoundManager");
                ig.AddComponent<SoundManager>();
            }
            FindObjectOfType<SoundManager>().Initialize();
            // Anchored at the canvas's top-left corner with a centred pivot, and placed at the
            // canvas origin with unit scale.
            if (UIContentsArea == null)
            {
                ig = new GameObject("UI_ContentsArea");
                ig.AddComponent<RectTransform>();
                ig.GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
                ig.GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
                ig.GetComponent<RectTransform>().pivot = new Vector2(0.5f, 0.5f);
                ig.transform.SetParent(UI_Camera.Get.Canvas.transform);
                ig.transform.localPosition = Vector3.zero;
                ig.transform.localScale = Vector3.one;
                UIContentsArea = ig.transform;
            }
            #endregion

        }
        #region InGame
        public Transform InGameContentsArea;
        #endregion
        #region UI
        public Transform UIContentsArea;
        #endregion
        #region IngameComponenet
        public IntroPageManager IntroPage;
        public InGamePageManager InGamePage;
        public EndPageManager EndPage;
        #endregion

        /// <summary>
        /// Only forwards to the base ChildAdd; subclasses can override it to add their own handling
        /// around registration.
        /// </summary>
        protected virtual void ChildAdd(PageManger a)
        {

            base.ChildAdd(a);
        }

        protected override void aChange()
        {
            base.aChange();
            // Player data loads first, then options, which writes a default option file when none
            // exists.
            DataManager.PlayerDataCall();
            DataManager.OptionDataCall();

            ChildAdd(IntroPage);
            ChildAdd(InGamePage);
            ChildAdd(EndPage);
            ChildAdd(InGameCamera.Get);
            ChildAdd(UI_Camera.Get);
            // Calls the refresh directly instead of using the MyGameState setter, whose equality
            // check would skip it when the state is unchanged.
            _GameStateChange();
        }
        protected override void aProcess(float delta)
        {
            base.aProcess(delta);
            Mouse.Process(delta);
            Timer(delta);
        }
        protected override void dChange()
        {
            base.dChange();
            // All pages are hidden and the state is reset to INTRO, so the next aChange shows the
            // intro page; if the state was already INTRO, the setter does nothing more.
            PageActivate(IntroPage, false);
            PageActivate(InGamePage, false);
            PageActivate(EndPage, false);
            MyGameState = GAMESTATE.INTRO;
        }
        #region GameMode
        public enum GAMESTATE
        {
            INTRO, INGAME, GAMEEND
        }
        /// <summary>
        /// Defaults to INTRO, the first enum member.
        /// </summary>
        GAMESTATE _MyGameState;
        public GAMESTATE MyGameState
        {
            get
            {
                return _MyGameState;
            }
            set
            {
                // GameStateChange ignores a value equal to the current state.
                GameStateChange(value);
            }
        }

        /// <summary>
        /// Null pages are skipped; when Edit is false, only the GameObject's active flag changes.
        /// </summary>
        private void PageActivate(PageManger gamePage, bool b)
        {
            if (gamePage == null)
                return;
            gamePage.gameObject.SetActive(b);
            if (Edit)
            {
                if (b)
                    gamePage.MyState = STATE.ACTIVATE;
                else
                    gamePage.MyState = STATE.DEACTIVATE;
            }
        }

        void GameStateChange(GAMESTATE a)
        {
            if (a == MyGameState)
            {
                return;
            }
            _MyGameState = a;
            _GameStateChange();

        }
        void _GameStateChange()
        {
            // Pages switch only while the manager itself is ACTIVATE; otherwise only the stored
            // state changes, and a later call, such as the one in aChange, applies it.
            if (MyState == STATE.ACTIVATE)
                switch (MyGameState)
                {
                    case GAMESTATE.INTRO:
                        {

                            // The other two pages are deactivated before the target page is
                            // activated.
                            PageActivate(InGamePage, false);
                            PageActivate(EndPage, false);
                            PageActivate(IntroPage, true);
                        }
                        break;
                    case GAMESTATE.INGAME:
                        {
                            PageActivate(IntroPage, false);
                            PageActivate(EndPage, false);
                            PageActivate(InGamePage, true);

                        }
                        break;
                    case GAMESTATE.GAMEEND:
                        {
                            PageActivate(IntroPage, false);
                            PageActivate(InGamePage, false);
                            PageActivate(EndPage, true);
                        }
                        break;
                }
        }
        #endregion
        #region mono
        private void Update()
        {
            Process(Time.deltaTime);
        }
        private void FixedUpdate()
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed time step, so FProcess receives
            // the physics interval.
            FProcess(Time.deltaTime);
        }
        private void LateUpdate()
        {
            LProcess(Time.deltaTime);
        }
        private void Awake()
        {
            Get = this;
            Edit = false;
        }
        // Start is called before the first frame update
        void Start()
        {
            // Activation waits until Start, which Unity runs after the Awake of scene objects, so
            // the static handles are set by then.
            MyState = STATE.ACTIVATE;
        }
        #endregion
    }
}

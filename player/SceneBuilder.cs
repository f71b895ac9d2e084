/*
 * Builds the PointAndClick scene in code, as the scene file and its prefabs would hold it: the
 * manager objects, the game manager with its data tables, the hierarchy from E_Initialize and
 * the page prefabs with every field their scripts read. Art is blank placeholders.
 */
using System.Collections.Generic;
using GarriVel;
using PointAndClick;
using TMPro;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using InGamePage = PointAndClick.InGamePage;
using InGameUIPage = PointAndClick.InGameUIPage;

namespace Player
{
    public static class SceneBuilder
    {
        /// <summary>Cells of the painted GridField: x from -6 to 5, y from -4 to 3.</summary>
        public const int GridMinX = -6, GridMaxX = 5, GridMinY = -4, GridMaxY = 3;

        #region Helpers
        public static GameObject New(string name, Transform parent = null, bool ui = false)
        {
            // For UI objects, the RectTransform is added before parenting. SetParent with false
            // keeps the local position at zero under the parent.
            var g = new GameObject(name);
            if (ui)
                g.AddComponent<RectTransform>();
            if (parent != null)
                g.transform.SetParent(parent, false);
            return g;
        }

        /// <summary>
        /// Unlike New, Add defaults to a UI object, so callers pass false only for objects without
        /// a RectTransform.
        /// </summary>
        public static T Add<T>(string name, Transform parent, bool ui = true) where T : Component => New(name, parent, ui).AddComponent<T>();

        /// <summary>
        /// A blank 1-by-1 texture covering its full rect, with a centred pivot. The texture carries
        /// the given name.
        /// </summary>
        public static Sprite Placeholder(string name) => Sprite.Create(new Texture2D(1, 1) { name = name }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));

        public static Tile PlaceholderTile(string name)
        {
            // The tile and its sprite share the name, which is what Show prints for a tilemap's
            // tiles.
            var t = ScriptableObject.CreateInstance<Tile>();
            t.name = name;
            t.sprite = Placeholder(name);
            return t;
        }

        /// <summary>A TextMesh Pro text filled in by TextSetElements from the given code.</summary>
        public static TextSetElements Label(string name, Transform parent, int code = 0)
        {
            var e = Add<TextMeshProUGUI>(name, parent).gameObject.AddComponent<TextSetElements>();
            e.TextCode = code;
            return e;
        }

        public static T Button<T>(string name, Transform parent, int code = 0) where T : Component
        {
            // Every button is an Image plus T. A label child is added only for a non-zero code, so
            // callers that pass no code add their own Text labels.
            var b = Add<Image>(name, parent).gameObject.AddComponent<T>();
            if (code != 0)
                Label("Label", b.transform, code);
            return b;
        }

        static GameObject Prefab(GameObject g) => Host.MakePrefab(g);

        /// <summary>
        /// Registers a persistent listener naming the method by string, as the inspector would,
        /// instead of a runtime AddListener.
        /// </summary>
        static void Listen(Slider s, Object target, string method) => Host.AddPersistentListener(s.onValueChanged, target, method);
        #endregion

        /// <summary>
        /// The PointAndClick scene in edit mode; Host.Play starts it. Tables and texts are read
        /// from Application.dataPath/CSV.
        /// </summary>
        public static PointAndClickGameManager PointAndClick()
        {
            // The text table is filled from CSV and given to the text manager before Initialized
            // is called.
            var textTable = ScriptableObject.CreateInstance<GlobalTextTable>();
            textTable.CSV_DataImport();
            var textManager = New("PointAndClickTextManager").AddComponent<PointAndClickTextManager>();
            textManager.GlobalTextTable = textTable;
            textManager.Initialized();
            New("PointAndClickSoundManager").AddComponent<PointAndClickSoundManager>();
            var icons = ScriptableObject.CreateInstance<IconDataTable>();
            // Only these two icon codes are registered, each with a placeholder sprite named
            // "Icon" plus its code.
            foreach (int code in new[] { 100000, 100040 })
                icons.Datas.Add(new IconData { Code = code, Sprite = Placeholder("Icon" + code) });
            New("IconSetManager").AddComponent<IconSetManager>().IconDataTable = icons;
            var moneyView = New("GetMoneyView").AddComponent<GetMoneyView>();
            // Both money templates are built with animated set to true, so each carries an
            // Animation and an AnimationEndDestroy.
            moneyView.GetTemplate = Prefab(MoneyLabel("GetLabel", true).gameObject);
            moneyView.UseTemplate = Prefab(MoneyLabel("UseLabel", true).gameObject);
            var es = New("EventSystem");
            es.AddComponent<UnityEngine.EventSystems.EventSystem>();
            es.AddComponent<UnityEngine.EventSystems.StandaloneInputModule>();

            var gm = New("GameManager").AddComponent<PointAndClickGameManager>();
            // Both data tables are filled from CSV before E_Initialize(true) is called.
            gm.Mouse = new MouseUtilty();
            gm.AnimalDataTable = ScriptableObject.CreateInstance<AnimalDataTable>();
            gm.AnimalDataTable.TableData.CSV_Data_Call();
            gm.ObjectStatusTable = ScriptableObject.CreateInstance<ObjectStatusTableSc>();
            gm.ObjectStatusTable.ObjectStatusTable.CSV_Data_Call();
            gm.E_Initialize(true);

            var inGameManager = gm.InGamePage.gameObject;
            // DestroyImmediate removes the InGamePage component made by E_Initialize at once, so
            // the GameObject holds only the PAC_InGame added next. The page prefabs below are set
            // on that new component, so they must be assigned after the swap.
            Object.DestroyImmediate(gm.InGamePage);
            gm.InGamePage = inGameManager.AddComponent<PAC_InGame>();

            // The intro and end in-game pages are bare prefabs with only their page component.
            gm.IntroPage.Pre_InGamePage = Prefab(New("IntroPage").AddComponent<IntroPage>().gameObject).GetComponent<Page>();
            gm.IntroPage.Pre_UI_Page = IntroUIPage();
            gm.InGamePage.Pre_InGamePage = InGamePage(gm);
            gm.InGamePage.Pre_UI_Page = InGameUIPage();
            gm.EndPage.Pre_InGamePage = Prefab(New("EndPage").AddComponent<EndPage>().gameObject).GetComponent<Page>();
            // The end UI page is built inline and holds a single END label.
            var end = New("EndUIPage", null, true).AddComponent<EndUIPage>();
            Label("EndText", end.transform, (int)TextTemplateCode.END);
            gm.EndPage.Pre_UI_Page = Prefab(end.gameObject).GetComponent<Page>();
            return gm;
        }

        static Page IntroUIPage()
        {
            // The Logo is an Image with a blank sprite.
            var page = New("IntroUIPage", null, true).AddComponent<IntroUIPage>();
            page.Logo = Add<Image>("Logo", page.transform);
            Label("StartText", page.transform, (int)TextTemplateCode.CLICK);
            return Prefab(page.gameObject).GetComponent<Page>();
        }

        /// <summary>A currency label: icon, name and amount, shown for one clip length.</summary>
        static MoneyViewElement MoneyLabel(string name, bool animated)
        {
            var e = New(name, null, true).AddComponent<MoneyViewElement>();
            // The layout group sits next to the icon, name and amount children.
            e.gameObject.AddComponent<HorizontalLayoutGroup>();
            e.Icon = Add<Image>("Icon", e.transform).gameObject.AddComponent<IconElements>();
            e.MoneyName = Label("Name", e.transform);
            e.MoneyText = Label("Amount", e.transform);
            if (animated)
            {
                // The clip takes the label's name and lasts one second.
                e.gameObject.AddComponent<Animation>().clip = new AnimationClip { name = name, length = 1 };
                e.gameObject.AddComponent<AnimationEndDestroy>();
            }
            return e;
        }

        static Page InGamePage(PointAndClickGameManager gm)
        {
            var page = New("InGamePage").AddComponent<InGamePage>();
            // ContentsArea is not a UI object, and the grid system is created under it.
            page.ContentsArea = New("ContentsArea", page.transform).transform;
            var grid = New("GridSystem", page.ContentsArea).AddComponent<GridSystemManager>();
            page.gridSystem = grid;
            grid.SetObjectField = New("SetObjectField", grid.transform).AddComponent<Tilemap>();
            grid.SelectorField = New("SelectorField", grid.transform).AddComponent<Tilemap>();
            grid.GridField = New("GridField", grid.transform).AddComponent<Tilemap>();
            grid.DefaultSelect = PlaceholderTile("DefaultSelect");
            grid.PossibleSelect = PlaceholderTile("PossibleSelect");
            grid.ImpossibleSelect = PlaceholderTile("ImpossibleSelect");
            // Each animal's placeholder tile is stored at its TileInfo.TileIndex. If two animals
            // share an index, the one listed later wins.
            grid.SetTileTable = ScriptableObject.CreateInstance<SetTileTable>();
            foreach (var animal in gm.AnimalDataTable.TableData.basicAnimalDatas)
                grid.SetTileTable.TileBases[animal.TileInfo.TileIndex] = PlaceholderTile("Animal" + animal.AnimalID);
            // The loop paints 12 columns (-6 to 5) by 8 rows (-4 to 3), which is 96 cells of
            // DefaultSelect, before the page becomes a prefab.
            for (int x = GridMinX; x <= GridMaxX; x++)
                for (int y = GridMinY; y <= GridMaxY; y++)
                    grid.GridField.SetTile(new Vector3Int(x, y, 0), grid.DefaultSelect);
            return Prefab(page.gameObject).GetComponent<Page>();
        }

        static Page InGameUIPage()
        {
            var page = New("InGameUIPage", null, true).AddComponent<InGameUIPage>();
            var t = page.transform;
            page.MoneyDataViewerPopButton = Button<BasicButton>("MoneyViewerButton", t, (int)TextTemplateCode.MONEYS);
            page.OptionPopButton = Button<OptionPopButton>("OptionButton", t, (int)TextTemplateCode.OPTION);
            page.UI_Layout = Add<RectTransform>("UI_Layout", t);
            page.MapViewPort = Add<RectTransform>("MapViewPort", page.UI_Layout);
            var group = Add<MapGridGroup>("MapGridGroup", page.MapViewPort);
            // Four map grids are added with no colliders.
            for (int i = 0; i < 4; i++)
                Add<Image>("MapGrid", group.transform).gameObject.AddComponent<MapGrid>();
            page.GridGroups.Add(group);
            page.SetMenuButton = Button<SetModeChange>("SetButton", page.UI_Layout, (int)TextTemplateCode.BUY);
            page.UpGradeMenuButton = Button<UpgradeModeChange>("UpgradeButton", page.UI_Layout, (int)TextTemplateCode.UPGRADE);
            page.ClickerModeButton = Button<ClickerModeButton>("ClickerButton", t, (int)TextTemplateCode.BACK);
            page.DownMenu = Add<RectTransform>("DownMenu", page.UI_Layout);
            // 1920 by 300, the full width of the 1920-pixel screen.
            page.DownMenu.sizeDelta = new Vector2(1920, 300);
            page.DownMenuContents = New("DownMenuContents", page.DownMenu, true).transform;
            // Both menus are separate prefabs, not children of the page.
            page.PreSetMenu = Menu<SetMenu, SetSlot>("SetMenu");
            page.PreUpgradeMenu = Menu<UpgradeMenu, UpgradeSlot>("UpgradeMenu");
            page.PrePopPages.Add(OptionPop());
            page.PrePopPages.Add(MoneyViewPop());
            page.PrePopPages.Add(StatusPop());
            return Prefab(page.gameObject).GetComponent<Page>();
        }

        static DownMenu Menu<TMenu, TSlot>(string name) where TMenu : DownMenu where TSlot : SlotBasic
        {
            var menu = New(name, null, true).AddComponent<TMenu>();
            menu.ContentsArea = New("Contents", menu.transform, true).transform;
            // The template slot is a child of the menu itself, not of its ContentsArea.
            var slot = Add<TSlot>("Slot", menu.transform);
            slot.Thumnail = Add<Image>("Thumbnail", slot.transform);
            slot.SlotButton = Button<SlotButton>("SlotButton", slot.transform);
            var name0 = Label("Name", slot.transform);
            var text = Label("Text", slot.transform);
            // A SetSlot gets the name and text in its own fields. Any other slot gets them in
            // DynamicText, in the order Name, Text, Info.
            if (slot is SetSlot set)
            {
                set.ObjectName = name0;
                set.ObjectInfo = text;
            }
            else
            {
                slot.DynamicText.Add(name0);
                slot.DynamicText.Add(text);
                slot.DynamicText.Add(Label("Info", slot.transform));
            }
            menu.TemplateSlot = slot;
            return Prefab(menu.gameObject).GetComponent<DownMenu>();
        }

        static T Pop<T>(string name, bool submit) where T : PopPage
        {
            var pop = New(name, null, true).AddComponent<T>();
            // Every pop gets a close button; a submit button is added only when submit is true,
            // which here is only the option pop.
            pop.PopCloseButton = Button<PopSimplerCloseButton>("CloseButton", pop.transform, (int)TextTemplateCode.CANCEL);
            if (submit)
                pop.PopSumbitButton = Button<PopSimpleSumbit>("SubmitButton", pop.transform, (int)TextTemplateCode.OK);
            return pop;
        }

        static Slider Slider(string name, Transform parent, int code)
        {
            var s = Add<Slider>(name, parent);
            // The slider's label is a child of the slider.
            Label("Label", s.transform, code);
            return s;
        }

        static PopPage OptionPop()
        {
            var pop = Pop<OptionPop>("OptionPop", true);
            var t = pop.transform;
            pop.MasterSlider = Slider("MasterSlider", t, (int)TextTemplateCode.MASTERSOUND);
            pop.BGMSlider = Slider("BGMSlider", t, (int)TextTemplateCode.BGM);
            pop.OptionSlider = Slider("OptionSlider", t, (int)TextTemplateCode.OPTIONSOUND);
            // nameof ties the listener to the method's name, so renaming the method breaks the
            // build instead of silently dropping the listener.
            Listen(pop.MasterSlider, pop, nameof(global::PointAndClick.OptionPop.MasterVolume));
            Listen(pop.BGMSlider, pop, nameof(global::PointAndClick.OptionPop.BGMVolume));
            Listen(pop.OptionSlider, pop, nameof(global::PointAndClick.OptionPop.OptionVolume));
            Label("LanguageLabel", t, (int)TextTemplateCode.LANGUAGE);
            pop.EnglishButton = Button<LanguageButtons>("EnglishButton", t);
            // The language buttons use legacy Text with fixed words, not TextSetElements.
            Add<Text>("Label", pop.EnglishButton.transform).text = "English";
            pop.KoreanButton = Button<LanguageButtons>("KoreanButton", t);
            Add<Text>("Label", pop.KoreanButton.transform).text = "한국어";
            // The selection marker starts as a child of the Korean button.
            pop.Lnaguage_Select = Add<Image>("LanguageSelect", pop.KoreanButton.transform).rectTransform;
            pop.ExitButton = Button<BasicButton>("ExitButton", t, (int)TextTemplateCode.END);
            return Prefab(pop.gameObject).GetComponent<PopPage>();
        }

        static PopPage MoneyViewPop()
        {
            var pop = Pop<PlayerMoneyViewPop>("PlayerMoneyViewPop", false);
            var t = pop.transform;
            Label("Title", t, (int)TextTemplateCode.MONEYS);
            var buttons = new BasicButton[5];
            // The five class buttons are labelled 1 to 5 and assigned to the class fields in that
            // order.
            for (int i = 0; i < 5; i++)
            {
                buttons[i] = Button<BasicButton>("Class" + (i + 1) + "Button", t);
                Add<Text>("Label", buttons[i].transform).text = (i + 1).ToString();
            }
            pop.Class_1_button = buttons[0];
            pop.Class_2_button = buttons[1];
            pop.Class_3_button = buttons[2];
            pop.Class_4_button = buttons[3];
            pop.Class_5_button = buttons[4];
            var list = New("List", t, true).transform;
            // The list gets five money rows, Money0 to Money4, each with an icon, a name and an
            // amount.
            for (int i = 0; i < 5; i++)
            {
                var e = Add<MoneyElements>("Money" + i, list);
                e.MoneyIcon = Add<Image>("Icon", e.transform).gameObject.AddComponent<IconElements>();
                e.MoneyName = Label("Name", e.transform);
                e.HaveMoney = Label("Amount", e.transform);
                pop.MoneyElements.Add(e);
            }
            pop.PrePage = Button<BasicButton>("PrevPage", t);
            pop.NowPageText = Label("Page", t);
            pop.NextPage = Button<BasicButton>("NextPage", t);
            return Prefab(pop.gameObject).GetComponent<PopPage>();
        }

        static DynamicList MoneyList(string name, Transform parent, int code)
        {
            var list = Add<DynamicList>(name, parent);
            list.MySize = new Vector2(400, 500);
            // The title goes on the parent, not the list, so it is a sibling of the list.
            Label("Title", parent, code);
            return list;
        }

        static PopPage StatusPop()
        {
            var pop = Pop<StatusPop>("StatusPop", false);
            var t = pop.transform;
            Label("Title", t, (int)TextTemplateCode.STATUSPOP);
            // The thumbnail is a non-UI Tilemap object.
            pop.Objectthumnail = New("Thumbnail", t).AddComponent<Tilemap>();
            pop.ObjectName = Label("Name", t);
            pop.NowEa = Label("Count", t);
            pop.ObjectText = Label("Text", t);
            var buyArea = Add<CanvasGroup>("BuyArea", t);
            pop.BuyCost = MoneyList("BuyCost", buyArea.transform, (int)TextTemplateCode.BUYCOST);
            pop.BuyButton = Button<BasicButton>("BuyButton", buyArea.transform, (int)TextTemplateCode.BUY);
            // Each area's CanvasGroup is the only element of its active-UI array.
            pop.BuyActiveUI = new[] { buyArea };
            var upgradeArea = Add<CanvasGroup>("UpgradeArea", t);
            pop.UpgradeCost = MoneyList("UpgradeCost", upgradeArea.transform, (int)TextTemplateCode.UPGRADECOST);
            pop.UpgradeButton = Button<BasicButton>("UpgradeButton", upgradeArea.transform, (int)TextTemplateCode.UPGRADE);
            pop.Delete = Button<BasicButton>("DeleteButton", upgradeArea.transform, (int)TextTemplateCode.OBJECTDELETE);
            pop.CorrectionValueController = Slider("CorrectionSlider", upgradeArea.transform, (int)TextTemplateCode.CORRECTIONVALUE);
            // The correction slider's range is raised to a maximum of 2.
            pop.CorrectionValueController.maxValue = 2;
            Listen(pop.CorrectionValueController, pop, nameof(global::PointAndClick.StatusPop.CorrectionValueChange));
            pop.UpgradeActiveUI = new[] { upgradeArea };
            pop.GetMoney = MoneyList("GetMoney", t, (int)TextTemplateCode.GETMONEY);
            pop.TemplateListElement = MoneyLabel("MoneyElement", false);
            // The template is a non-animated label kept inside the pop and inactive, so Show does
            // not list it.
            pop.TemplateListElement.transform.SetParent(t, false);
            pop.TemplateListElement.gameObject.SetActive(false);
            return Prefab(pop.gameObject).GetComponent<PopPage>();
        }
    }
}

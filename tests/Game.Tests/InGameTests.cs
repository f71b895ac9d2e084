/*
 * Plays the in-game screen by pointer and button: the mode menus, the status pop opened from a
 * menu slot or from a placed animal, buying and placing animals, deleting them, the option pop,
 * the money view pop and dragging the map. Each test starts from InGame, which writes a save with
 * the given money and animals and restarts into INGAME. Clicks go through TestScene's Click or
 * through ClickWorld, and stored state is checked with Saved, which reads the save back from disk.
 * Hidden pops sit at (9999, 9999, 9999) and shown ones at the local origin, so position asserts
 * tell open pops from closed ones.
 */
using System.IO;
using System.Linq;
using GarriVel;
using PointAndClick;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Tilemaps;
using UnityEngine.UI;
using Xunit;
using static Tests.TestScene;

namespace Tests
{
    public class InGameTests
    {
        const string SetMenu = UI + "UI_Layout/DownMenu/DownMenuContents/SetMenu(Clone)/Contents/";
        const string Status = Pops + "StatusPop(Clone)/";

        /// <summary>
        /// The save is written before the restart so the game loads this money and these tiles; 80
        /// frames then carry it past the intro.
        /// </summary>
        static PointAndClickGameManager InGame(TotalMoney money, params SetTile[] tiles)
        {
            Fresh();
            Save(money, tiles);
            var gm = Game(restart: true);
            Frames(80);
            return gm;
        }

        /// <summary>
        /// Returns the TMP text of every active descendant with that name, in hierarchy order.
        /// </summary>
        static string[] Texts(string path, string child) =>
            Find(path).GetComponentsInChildren<Transform>().Where(t => t.name == child).Select(t => t.GetComponent<TMPro.TMP_Text>().text).ToArray();

        static Tilemap Map(string name) => Find(Grid + name).GetComponent<Tilemap>();
        /// <summary>
        /// Sorted cells that hold a tile, optionally only those whose tile asset has the given
        /// name, so results compare whatever order the tilemap yields.
        /// </summary>
        static (int, int)[] Cells(Tilemap map, string tile = null) =>
            Host.Tiles(map).Where(p => tile == null || p.Value.name == tile).Select(p => (p.Key.x, p.Key.y)).OrderBy(c => c).ToArray();

        static PlayerSaveData Saved()
        {
            // A new data manager reads the save from disk, so the asserts see what was written
            // rather than the running game's copy.
            var dm = new PointAndClickDataManager();
            dm.PlayerDataCall();
            return (PlayerSaveData)dm.PlayerData;
        }

        /// <summary>Moves the pointer off UI to the world point and clicks the left button there.</summary>
        static void ClickWorld(float x, float y)
        {
            // Maps world units at 108 px each around the 1920×1080 centre; for example,
            // ClickWorld(0.5, 0.5) puts the pointer at (1014, 594). The move, the press and the
            // release each come in their own frame.
            Host.SetMouse(960 + x * 108, 540 + y * 108);
            Frames(1);
            Host.Press();
            Frames(1);
            Host.Release();
        }

        static void OpenSlot(int slot)
        {
            // The set menu must be open for its slot to exist; child 0 is the chicken and child 1
            // the cow.
            Click(UI + "UI_Layout/SetButton");
            Click(Find(SetMenu).transform.GetChild(slot).Find("SlotButton").gameObject);
        }

        [Fact]
        public void TheModeButtonsOpenTheirMenusAndTheClickerButtonGoesBack()
        {
            var gm = InGame(Coins(0));
            var page = gm.PAC_InGame.InGameUIPage;
            // SET mode lists the chicken and the cow, raises the layout target to (0, 300) and
            // moves the clicker button under the set button.
            Click(UI + "UI_Layout/SetButton");
            Assert.Equal(PAC_InGame.GAMEMODE.SET, gm.PAC_InGame.myGameMode);
            Assert.Equal(new[] { "닭", "소" }, Texts(SetMenu, "Name"));
            Assert.Equal(new Vector2(0, 300), page.TargetPos);
            Assert.Same(page.SetMenuButton.transform, page.ClickerModeButton.transform.parent);

            Click(UI + "UI_Layout/UpgradeButton");
            // After 20 frames the set menu is gone, only the upgrade menu remains, and the layout
            // has slid up past 290.
            Frames(20);
            var menus = Find(UI + "UI_Layout/DownMenu/DownMenuContents").transform;
            Assert.Equal("UpgradeMenu(Clone)", Assert.Single(Enumerable.Range(0, menus.childCount).Select(i => menus.GetChild(i).name)));
            var cow = Find(UI + "UI_Layout/DownMenu/DownMenuContents/UpgradeMenu(Clone)/Contents").transform.GetChild(1);
            Assert.Equal(new[] { "소", "우유를 주는 얌전한 소.", "유지비가 들고 코인과 우유를 법니다." }, cow.GetComponent<SlotBasic>().DynamicText.Select(t => t.MyText));
            Assert.Same(page.UpGradeMenuButton.transform, page.ClickerModeButton.transform.parent);
            Assert.True(page.UI_Layout.anchoredPosition.y > 290);

            // The clicker button goes back to CLICKER, lowers the target to zero and parks itself
            // under the page at x 9999.
            Click(UI + "UI_Layout/UpgradeButton/ClickerButton");
            Assert.Equal(PAC_InGame.GAMEMODE.CLICKER, gm.PAC_InGame.myGameMode);
            Assert.Equal(Vector2.zero, page.TargetPos);
            Assert.Equal((page.transform, 9999f), (page.ClickerModeButton.transform.parent, page.ClickerModeButton.transform.position.x));
        }

        [Fact]
        public void ASetMenuSlotOpensTheStatusPopForItsAnimal()
        {
            InGame(Coins(0));
            OpenSlot(1);
            // Opened from a menu slot, the status pop shows the buy area and hides the upgrade
            // area (alpha 1 and 0), with the cow's costs of 10 and 50 and an income of one coin
            // and one milk.
            Assert.Equal(Vector3.zero, Find(Status).transform.localPosition);
            Assert.Equal(("소", "우유를 주는 얌전한 소."), (Text(Status + "Name"), Text(Status + "Text")));
            Assert.Equal(new[] { "10" }, Texts(Status + "BuyArea/BuyCost", "Amount"));
            Assert.Equal(new[] { "50" }, Texts(Status + "UpgradeArea/UpgradeCost", "Amount"));
            Assert.Equal(new[] { "코인", "우유" }, Texts(Status + "GetMoney", "Name"));
            Assert.Equal(new[] { "1", "1" }, Texts(Status + "GetMoney", "Amount"));
            Assert.Equal((1f, 0f), (Find(Status + "BuyArea").GetComponent<CanvasGroup>().alpha, Find(Status + "UpgradeArea").GetComponent<CanvasGroup>().alpha));
        }

        [Fact]
        public void BuyingChargesTheCostAndPlacesTheAnimalOnAFreeSpotInsideTheGrid()
        {
            var gm = InGame(Coins(10));
            OpenSlot(1);
            // With exactly the 10-coin cost the buy goes through: 0 coins are left, the pop
            // closes, and SETTING mode begins, in which the first grid group's cells turn half
            // transparent on the next frame.
            Click(Status + "BuyArea/BuyButton");
            Assert.Equal(new Vector3(9999, 9999, 9999), Find(Status).transform.localPosition);
            Assert.Equal(Coins(0).Arr, gm.PlayerMoney.Arr);
            Assert.Equal(PAC_InGame.GAMEMODE.SETTING, gm.PAC_InGame.myGameMode);
            Frames(1);
            Assert.All(gm.PAC_InGame.MapGridGroups[0].mapGrids, g => Assert.Equal(0.5f, g.GetComponent<Image>().color.a));

            // (-8, -4.5) is the screen's lower-left corner (96, 54), outside the grid, so nothing
            // is placed.
            ClickWorld(-8, -4.5f);
            Assert.Empty(Cells(Map("SetObjectField")));
            // The cow fills a 2×2 block whose lowest cell is (-3, -3). The grid marks exactly
            // those cells ImpossibleSelect, the mode returns to SET, and the save holds the cow at
            // that corner.
            ClickWorld(0.5f, 0.5f);
            Assert.Equal(new[] { (-3, -3), (-3, -2), (-2, -3), (-2, -2) }, Cells(Map("SetObjectField")));
            Assert.Equal(Cells(Map("SetObjectField")), Cells(Map("GridField"), "ImpossibleSelect"));
            Assert.Equal(PAC_InGame.GAMEMODE.SET, gm.PAC_InGame.myGameMode);
            Assert.Equal((100, -3, -3), Saved().MapData.objectDatas.Select(t => (t.TileIndex, t.PosX, t.PosY)).Single());

            // The free chicken can't go onto the cow, and goes next to it.
            Click(Find(SetMenu).transform.GetChild(0).Find("SlotButton").gameObject);
            Click(Status + "BuyArea/BuyButton");
            var grid = ((PointAndClick.InGamePage)gm.PAC_InGame.InGamePage).gridSystem;
            // This point is on the cow, so placing fails and the tilemap keeps only the cow's four
            // cells.
            ClickWorld(-0.5f, -0.5f);
            Assert.False(grid.SetPossible);
            Assert.Equal(4, Cells(Map("SetObjectField")).Length);
            // Hovering at world (1.5, 1.5) previews the free cell (-1, -1) as PossibleSelect
            // before the click places the chicken there.
            Host.SetMouse(960 + 162, 540 + 162);
            Frames(1);
            Assert.Equal(new[] { (-1, -1) }, Cells(Map("GridField"), "PossibleSelect"));
            ClickWorld(1.5f, 1.5f);
            Assert.Equal(Map("SetObjectField").GetTile(new Vector3Int(-1, -1, 0)).name, "Animal0");
            Assert.Equal(2, Saved().MapData.objectDatas.Count);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void BuyingWithoutEnoughMoneyLeavesMoneyAndMapAndClosesThePop()
        {
            // 9 coins are one short of the cow's 10: the money stays, the pop closes, the mode
            // stays SET, and a world click places nothing.
            var gm = InGame(Coins(9));
            OpenSlot(1);
            Click(Status + "BuyArea/BuyButton");
            Assert.Equal(Coins(9).Arr, gm.PlayerMoney.Arr);
            Assert.Equal(new Vector3(9999, 9999, 9999), Find(Status).transform.localPosition);
            ClickWorld(0.5f, 0.5f);
            Assert.Empty(Cells(Map("SetObjectField")));
            Assert.Equal(PAC_InGame.GAMEMODE.SET, gm.PAC_InGame.myGameMode);
        }

        [Fact]
        public void AClickOnAPlacedAnimalOpensItsStatusAndTheSliderSetsItsWorkRate()
        {
            InGame(Coins(0), Animal(100, -3, -3));
            // (-1.5, -1.5) lands on the saved cow at (-3, -3); opened from the map, the pop shows
            // the upgrade area instead, with the work-rate slider at 1.
            ClickWorld(-1.5f, -1.5f);
            Assert.Equal(Vector3.zero, Find(Status).transform.localPosition);
            Assert.Equal((0f, 1f), (Find(Status + "BuyArea").GetComponent<CanvasGroup>().alpha, Find(Status + "UpgradeArea").GetComponent<CanvasGroup>().alpha));
            Assert.Equal(1f, Find(Status + "UpgradeArea/CorrectionSlider").GetComponent<Slider>().value);

            // Moving the slider to 2 saves CorrectionValue 2 and doubles the shown income from 1
            // to 2 of each currency.
            Find(Status + "UpgradeArea/CorrectionSlider").GetComponent<Slider>().value = 2;
            Host.EndCommand();
            Assert.Equal(2f, Saved().MapData.objectDatas[0].CorrectionValue);
            Assert.Equal(new[] { "2", "2" }, Texts(Status + "GetMoney", "Amount"));
        }

        [Fact]
        public void DeleteRemovesTheShownAnimalAndDoesNothingWithoutOne()
        {
            var gm = InGame(Coins(0), Animal(0, 1, 1), Animal(100, -3, -3));
            // Deleting the cow opened from the map leaves the chicken at (1, 1), drops the cow
            // from the save, closes the pop and clears the ImpossibleSelect marks on negative x
            // cells.
            ClickWorld(-1.5f, -1.5f);
            Click(Status + "UpgradeArea/DeleteButton");
            Assert.Equal(new[] { (1, 1) }, Cells(Map("SetObjectField")));
            Assert.Equal(0, Saved().MapData.objectDatas.Single().TileIndex);
            Assert.Equal(new Vector3(9999, 9999, 9999), Find(Status).transform.localPosition);
            Assert.Empty(Cells(Map("GridField"), "ImpossibleSelect").Where(c => c.Item1 < 0));

            OpenSlot(0);
            // Opened from a menu slot, the pop shows no placed animal, so delete keeps the pop
            // open and the save unchanged.
            Find(Status + "UpgradeArea/DeleteButton").GetComponent<BasicButton>().Click(null);
            Assert.Equal(Vector3.zero, Find(Status).transform.localPosition);
            Assert.Single(Saved().MapData.objectDatas);

            // A chicken on the cow's old corner stays when a cell the cow left is deleted.
            Click(Status + "BuyArea/BuyButton");
            // The chicken lands on (-3, -3), the cow's old corner; deleting (-2, -2), another cell
            // the cow had covered, finds no tile there, so the chicken and its save entry stay.
            ClickWorld(-0.5f, -0.5f);
            ((PointAndClick.InGamePage)gm.PAC_InGame.InGamePage).gridSystem.Delete(new Vector3Int(-2, -2, 0));
            Assert.Equal(new[] { (-3, -3), (1, 1) }, Cells(Map("SetObjectField")));
            Assert.Equal(2, Saved().MapData.objectDatas.Count);
        }

        [Fact]
        public void TheOptionPopSetsVolumesAndLanguageSavesOnSubmitAndRollsBackOnClose()
        {
            var gm = InGame(Coins(0));
            const string option = Pops + "OptionPop(Clone)/";
            // BGM starts at 0.5, and slider and language changes take effect at once, before any
            // submit.
            Click(UI + "OptionButton");
            Assert.Equal(0.5f, Find(option + "BGMSlider").GetComponent<Slider>().value);
            Find(option + "MasterSlider").GetComponent<Slider>().value = 0.2f;
            Find(option + "BGMSlider").GetComponent<Slider>().value = 0.3f;
            Click(option + "EnglishButton");
            Assert.Equal((0.2f, 0.3f, 0.3f), (SoundManager.Get.MasterVolume, SoundManager.Get.BGM, SoundManager.Get.BGM_Object.volume));
            Assert.Equal(("Buy", "Option"), (Text(UI + "UI_Layout/SetButton/Label"), Text(UI + "OptionButton/Label")));
            // The LanguageSelect marker is moved under the chosen language button.
            Assert.Equal("EnglishButton", Find(option + "EnglishButton/LanguageSelect").transform.parent.name);
            // Submit closes the pop, leaving one child in the pop area, and saves language 1 and
            // BGM 0.3.
            Click(option + "SubmitButton");
            Frames(1);
            Assert.Equal(0, Find("Canvas/UI_ContentsArea/PopArea").transform.childCount - 1);
            var saved = new PointAndClickDataManager();
            saved.OptionDataCall();
            Assert.Equal((1, 0.3f), (((PointAndClickOptionData)saved.OptionData).Language, saved.OptionData.BGM));

            Click(UI + "OptionButton");
            Find(option + "BGMSlider").GetComponent<Slider>().value = 0.9f;
            Click(option + "KoreanButton");
            Assert.Equal("구매", Text(UI + "UI_Layout/SetButton/Label"));
            // Close rolls the changes back to the saved options: language 1, BGM 0.3 and the
            // English labels.
            Click(option + "CloseButton");
            Assert.Equal((1, 0.3f), (gm.OptionData.Language, SoundManager.Get.BGM_Object.volume));
            Assert.Equal("Buy", Text(UI + "UI_Layout/SetButton/Label"));

            Frames(1);
            Click(UI + "OptionButton");
            Click(option + "ExitButton");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void TheMoneyViewPopPagesThroughTheCurrenciesAndFollowsThePayout()
        {
            var gm = InGame(Coins(3, 7), Animal(0, 0, 0));
            const string view = Pops + "PlayerMoneyViewPop(Clone)/";
            // Class 1 page 1 shows 3 coins as 3.00, and the second slot's icon is clear.
            Click(UI + "MoneyViewerButton");
            Assert.Equal(("코인", "3.00", "1"), (Text(view + "List/Money0/Name"), Text(view + "List/Money0/Amount"), Text(view + "Page")));
            Assert.Equal(Color.white, Find(view + "List/Money0/Icon").GetComponent<Image>().color);
            Assert.Equal(Color.clear, Find(view + "List/Money1/Icon").GetComponent<Image>().color);
            // Class buttons switch the currency class and colour the chosen button white and the
            // other gray.
            Click(view + "Class2Button");
            Assert.Equal(("우유", "7.00"), (Text(view + "List/Money0/Name"), Text(view + "List/Money0/Amount")));
            Assert.Equal((Color.white, Color.gray), (Find(view + "Class2Button").GetComponent<Image>().color, Find(view + "Class1Button").GetComponent<Image>().color));
            // With five slots a page, page 2 starts at class 2's sixth entry, named
            // MoneyClass_2_6.
            Click(view + "NextPage");
            Assert.Equal(("MoneyClass_2_6", "2"), (Text(view + "List/Money0/Name"), Text(view + "Page")));
            Click(view + "PrevPage");
            Click(view + "Class1Button");
            // A payout while the pop is open updates it: the chicken's 5 coins raise 3 to 8.00.
            gm.PlayTimeS = 59.95f;
            Frames(1);
            Assert.Equal("8.00", Text(view + "List/Money0/Amount"));

            // With three slots a page, the 40th coin class is alone on a 14th page.
            Find(view).GetComponent<PlayerMoneyViewPop>().MoneyElements.RemoveRange(3, 2);
            // Thirteen clicks reach page 14 from page 1; the fourteenth finds no next page and
            // stays there.
            for (int i = 0; i < 14; i++)
                Click(view + "NextPage");
            Assert.Equal(("14", "MoneyClass_1_40", "0.00"), (Text(view + "Page"), Text(view + "List/Money0/Name"), Text(view + "List/Money0/Amount")));
            Assert.Equal(("", ""), (Text(view + "List/Money1/Name"), Text(view + "List/Money1/Amount")));
            // Slots past the last entry are blanked, and the next-page arrow turns clear.
            Assert.Equal(Color.clear, Find(view + "NextPage").GetComponent<Image>().color);
            // Closing removes the pop from the page's live pops under key 2.
            Click(view + "CloseButton");
            Frames(1);
            Assert.False(gm.PAC_InGame.InGameUIPage.LivePopPages.ContainsKey(2));
        }

        [Fact]
        public void DraggingWithTheButtonHeldMovesTheMapInsideItsLimits()
        {
            var gm = InGame(Coins(0));
            var area = ((PointAndClick.InGamePage)gm.PAC_InGame.InGamePage).ContentsArea;
            // Pressing at (1060, 540) and moving 108 px right, one world unit, drags the map 1
            // unit over 40 frames.
            Host.SetMouse(1060, 540);
            Frames(1);
            Host.Press();
            Frames(1);
            Host.SetMouse(1168, 540);
            Frames(40);
            Assert.Equal(1, area.localPosition.x, 2);
            // A far drag to (1900, 100) stops at the limits x 5.8 and y -2.6.
            Host.SetMouse(1900, 100);
            Frames(40);
            Assert.Equal((5.8f, -2.6f), (area.localPosition.x, area.localPosition.y), new Tolerance());
            // After the release, pointer moves no longer drag the map.
            Host.Release();
            Host.SetMouse(100, 1000);
            Frames(40);
            Assert.Equal(5.8f, area.localPosition.x, 2);
        }

        /// <summary>
        /// Compares both floats within 0.01; GetHashCode returns a constant, so every comparison
        /// falls through to Equals.
        /// </summary>
        class Tolerance : System.Collections.Generic.IEqualityComparer<(float, float)>
        {
            public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.01f && System.Math.Abs(a.Item2 - b.Item2) < 0.01f;
            public int GetHashCode((float, float) a) => 0;
        }

        [Fact]
        public void APressThatLeavesTheButtonBeforeReleaseIsNoClick()
        {
            InGame(Coins(0));
            // Pointer events go straight to the handlers so the order of press, exit and release
            // can be chosen.
            var data = new PointerEventData(EventSystem.current);
            var button = Find(UI + "UI_Layout/SetButton").GetComponent<BasicButton>();
            int clicks = 0;
            button.Actiavte += () => clicks++;
            // A press that exits before the release does not fire Actiavte; a press and release
            // without an exit fires it once.
            button.OnPointerDown(data);
            button.OnPointerExit(data);
            button.OnPointerUp(data);
            Assert.Equal(0, clicks);
            button.OnPointerDown(data);
            button.OnPointerUp(data);
            Assert.Equal(1, clicks);

            Click(UI + "UI_Layout/SetButton");
            var slot = Find(SetMenu).transform.GetChild(0).Find("SlotButton").GetComponent<SlotButton>();
            // The slot button follows the same rule: the interrupted press leaves the status pop
            // hidden, and the full press opens it.
            slot.OnPointerDown(data);
            slot.OnPointerExit(data);
            slot.OnPointerUp(data);
            Assert.Equal(new Vector3(9999, 9999, 9999), Find(Status).transform.localPosition);
            slot.OnPointerDown(data);
            slot.OnPointerUp(data);
            Assert.Equal(Vector3.zero, Find(Status).transform.localPosition);
        }
    }
}

/*
 * Tests the framework layer under the game: the game manager's states and play clock, the gameplay
 * and UI cameras, the dynamic list grid, icon and font lookup, and the wiring between buttons,
 * pages and pops. Each test builds its scene through the shared TestScene helpers, either a full
 * game from Game() or bare components after Fresh(). Time moves with Frames, and the scene is read
 * back through Find and Text. The first test also checks Host.Exceptions, so a state change that
 * logs an error fails it.
 */
using System.Linq;
using GarriVel;
using PointAndClick;
using Player;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestScene;

namespace Tests
{
    public class FrameworkTests
    {
        /// <summary>
        /// Fading out the in-game page moves the manager to GAMEEND only when the fade ends: 19
        /// frames later it is still INGAME, and 3 more reach GAMEEND with the in-game page hidden
        /// and the end page shown.
        /// </summary>
        [Fact]
        public void TheEndStateShowsTheEndPageAndAFadeOutLeadsThere()
        {
            var gm = Game();
            // 80 frames carry a new game past the intro into INGAME before the fade starts.
            Frames(80);
            ((UI_Basic)gm.PAC_InGame.UI_Page).FadeOut();
            Frames(19);
            Assert.Equal(GameManagerBasic.GAMESTATE.INGAME, gm.MyGameState);
            Frames(3);
            Assert.Equal(GameManagerBasic.GAMESTATE.GAMEEND, gm.MyGameState);
            Assert.Equal((false, true), (gm.InGamePage.gameObject.activeSelf, gm.EndPage.gameObject.activeSelf));
            Frames(1);
            Assert.Equal("종료", Text("Canvas/UI_ContentsArea/EndUIPage(Clone)/EndText"));
            // One frame after the switch the in-game page's UI_Page is gone; Unity's bool
            // conversion is false for a destroyed or missing object.
            Assert.False(gm.PAC_InGame.UI_Page);
            // Ten more frames check that GAMEEND is not left on its own.
            Frames(10);
            Assert.Equal(GameManagerBasic.GAMESTATE.GAMEEND, gm.MyGameState);

            // Going through INTRO and back to GAMEEND must rebuild the end page's UI_Page, keep
            // the intro page inactive and log no exception.
            gm.MyGameState = GameManagerBasic.GAMESTATE.INTRO;
            gm.MyGameState = GameManagerBasic.GAMESTATE.GAMEEND;
            Assert.True(gm.EndPage.UI_Page && !gm.IntroPage.gameObject.activeSelf);
            Assert.Empty(Host.Exceptions);

            // The intro's fade-out takes the 1 s set on its page, not 2 s.
            Fresh();
            // The scene is built but not played, so the intro page's prefab can be changed before
            // Play; with its 1 s fade-out the game is INGAME within 64 frames.
            gm = SceneBuilder.PointAndClick();
            ((UI_Basic)gm.IntroPage.Pre_UI_Page).FadeOutTime = 1;
            Host.Play();
            Frames(64);
            Assert.Equal(GameManagerBasic.GAMESTATE.INGAME, gm.MyGameState);
        }

        [Fact]
        public void ThePlayClockCarriesIntoMinutesHoursAndDays()
        {
            var gm = Game();
            Frames(1);
            (gm.PlayTimeH, gm.PlayTimeM, gm.PlayTimeS) = (23, 59, 59.9f);
            // 59.9 s plus a 0.2 s frame is 60.1 s, which carries one minute and leaves 0.1 s; 60
            // minutes then carry an hour and 24 hours a day, so the clock reads day 1, 0:00:00.1.
            Frames(1, 0.2f);
            Assert.Equal((1, 0, 0), (gm.PlayTimeD, gm.PlayTimeH, gm.PlayTimeM));
            // Three decimal places allow for float rounding of 0.1.
            Assert.Equal(0.1f, gm.PlayTimeS, 3);
        }

        [Fact]
        public void DeactivatingTheManagerHidesEveryPageAndResetsToIntro()
        {
            var gm = Game();
            Frames(80);
            // DEACTIVATE hides all three pages and sets the game state back to INTRO; ACTIVATE
            // then shows the intro page with its UI_Page built.
            gm.MyState = Statemachine.STATE.DEACTIVATE;
            Assert.False(gm.IntroPage.gameObject.activeSelf || gm.InGamePage.gameObject.activeSelf || gm.EndPage.gameObject.activeSelf);
            Assert.Equal(GameManagerBasic.GAMESTATE.INTRO, gm.MyGameState);
            gm.MyState = Statemachine.STATE.ACTIVATE;
            Assert.True(gm.IntroPage.gameObject.activeSelf && gm.IntroPage.UI_Page);
        }

        [Fact]
        public void TheCameraLetterboxesToTheTargetRatio()
        {
            Fresh();
            var manager = new GameObject("Cameras").AddComponent<CameraManger>();
            manager.Camera = new GameObject("Camera").AddComponent<Camera>();
            // The rect is the target ratio divided by the screen's, and the asserted numbers match
            // a 16:9 screen: 4:3 gives width (4/3)/(16/9) = 0.75, centred by bars of (1 - 0.75)/2
            // = 0.125 on each side.
            manager.SetScreenSize(4, 3);
            var r = manager.Camera.rect;
            Assert.Equal((0.125f, 0f, 0.75f, 1f), (r.x, r.y, r.width, r.height));
            // A ratio wider than the screen letterboxes vertically instead: height (16/9)/(21/9) =
            // 16/21 ≈ 0.762, centred by y = (1 - 16/21)/2 ≈ 0.119.
            manager.SetScreenSize(21, 9);
            r = manager.Camera.rect;
            Assert.Equal(0f, r.x);
            Assert.Equal(1f, r.width);
            Assert.Equal(16f / 21, r.height, 4);
            Assert.Equal((1 - 16f / 21) / 2, r.y, 4);
        }

        [Fact]
        public void TheUiCameraSetsTheScalerFromAspectUnitsOrPixels()
        {
            Fresh();
            var ui = new GameObject("UI").AddComponent<UI_Camera>();
            // E_Initialize must run before SetScreenSize because it provides the Canvas and Camera
            // that the later lines read.
            ui.E_Initialize();
            // Small values are read as an aspect ratio and give a 1920×1080 reference resolution;
            // 1280×720 further down is taken as pixels and used as it is.
            ui.SetScreenSize(16, 9);
            var scaler = ui.Canvas.GetComponent<CanvasScaler>();
            Assert.Equal(new Vector2(1920, 1080), scaler.referenceResolution);
            Assert.Equal((CanvasScaler.ScaleMode.ScaleWithScreenSize, CanvasScaler.ScreenMatchMode.Expand), (scaler.uiScaleMode, scaler.screenMatchMode));
            // The UI camera clears only depth, so it draws over whatever a lower-depth camera has
            // already rendered.
            Assert.Equal((CameraClearFlags.Depth, 1f), (ui.Camera.clearFlags, ui.Camera.depth));
            ui.SetScreenSize(1280, 720);
            Assert.Equal(new Vector2(1280, 720), scaler.referenceResolution);
        }

        [Fact]
        public void TheHpBarPositionGoesThroughTheInGameCamera()
        {
            Fresh();
            var cameras = new GameObject("Cameras").AddComponent<InGameCamera>();
            // FollowHPBarPos.GetPos goes through the InGameCamera created here, so E_Initialize
            // has to run first.
            cameras.E_Initialize();
            // A point 10 units straight ahead of the camera lands on the screen centre, (960, 540)
            // on a 1920×1080 screen.
            Assert.Equal(new Vector2(960, 540), FollowHPBarPos.GetPos(new Vector3(0, 0, 10)));
            var right = FollowHPBarPos.GetPos(new Vector3(1, 1, 10));
            Assert.True(right.x > 960 && right.y > 540);
            // Moving the camera to (1, 1) puts that world point back at the centre, which shows
            // GetPos uses the camera's current transform.
            cameras.Camera.transform.position = new Vector3(1, 1, 0);
            Assert.Equal(new Vector2(960, 540), FollowHPBarPos.GetPos(new Vector3(1, 1, 10)));
        }

        [Fact]
        public void TheDynamicListSetsColumnsAndCellsAndDeletesOnlyActiveChildren()
        {
            Fresh();
            var list = new GameObject("List").AddComponent<DynamicList>();
            list.MySize = new Vector2(400, 500);
            for (int i = 0; i < 6; i++)
                new GameObject("Item" + i).transform.SetParent(list.transform);
            // With a 400×500 area, six children give two columns of 200×100 cells; with five, one
            // column of 400×100 cells.
            list.Initailize();
            var grid = list.GetComponent<GridLayoutGroup>();
            Assert.Equal((GridLayoutGroup.Constraint.FixedColumnCount, 2, new Vector2(200, 100)), (grid.constraint, grid.constraintCount, grid.cellSize));
            // Detaching the child, rather than destroying it, lowers the child count at once,
            // before Initailize runs again.
            list.transform.GetChild(5).SetParent(null);
            list.Initailize();
            Assert.Equal((1, new Vector2(400, 100)), (grid.constraintCount, grid.cellSize));

            // ChildDelete removes only active children, so the inactive Item2 is the one child
            // left.
            list.transform.GetChild(2).gameObject.SetActive(false);
            list.ChildDelete();
            Host.EndCommand();
            Assert.Equal("Item2", list.transform.GetChild(0).name);
            Assert.Equal(1, list.transform.childCount);
        }

        [Fact]
        public void IconsTakeTheLastEntryOfACodeAndClearTheImageForAnUnknownCode()
        {
            Fresh();
            var table = ScriptableObject.CreateInstance<IconDataTable>();
            Sprite first = Player.SceneBuilder.Placeholder("first"), last = Player.SceneBuilder.Placeholder("last");
            // Both entries share code 7; PickingTable keeps the later one, so a lookup returns the
            // last sprite.
            table.Datas.Add(new IconData { Code = 7, Sprite = first });
            table.Datas.Add(new IconData { Code = 7, Sprite = last });
            Assert.Same(last, table.PickingTable[7].Sprite);

            // IconElements reads its table through the static IconSetManager.Get, which is set
            // here by hand.
            IconSetManager.Get = new GameObject("Icons").AddComponent<IconSetManager>();
            IconSetManager.Get.IconDataTable = table;
            var icon = new GameObject("Icon");
            var image = icon.AddComponent<Image>();
            var sprite = icon.AddComponent<SpriteRenderer>();
            var element = icon.AddComponent<IconElements>();
            element.IconNumber = 7;
            // A known code puts the sprite on both the Image and the SpriteRenderer and makes the
            // image opaque white.
            element.Initialize();
            Assert.Equal((Color.white, last, last), (image.color, image.sprite, sprite.sprite));
            // An unknown code makes the Image's colour clear but leaves the SpriteRenderer's
            // sprite as it was.
            element.IconNumber = 8;
            element.Initialize();
            Assert.Equal((Color.clear, last), (image.color, sprite.sprite));
        }

        [Fact]
        public void FontSetSetsOnlyTheFontsItHasOnTheTextsThatAreThere()
        {
            var font = new Font("Default");
            var tmpFont = ScriptableObject.CreateInstance<TMP_FontAsset>();
            var plain = new GameObject("Plain").AddComponent<Text>();
            var tmp = new GameObject("Tmp").AddComponent<TextMeshProUGUI>();
            // Each FontSet is applied to one object: the plain Text takes DefaultFont, and the
            // TextMeshProUGUI takes TMP_FontAsset.
            new FontSet { DefaultFont = font, TMP_FontAsset = tmpFont }.Set(plain.gameObject);
            new FontSet { DefaultFont = font, TMP_FontAsset = tmpFont }.Set(tmp.gameObject);
            Assert.Equal((font, tmpFont), (plain.font, tmp.font));
            var other = new Font("Other");
            // A set without a TMP asset leaves the TMP text's font alone, and an empty set leaves
            // the plain text's font alone, so both keep their first fonts.
            new FontSet { DefaultFont = other }.Set(tmp.gameObject);
            new FontSet().Set(plain.gameObject);
            Assert.Equal((font, tmpFont), (plain.font, tmp.font));
        }

        [Fact]
        public void PageAndPopButtonsKeepTheirParentsInStep()
        {
            Fresh();
            var page = new GameObject("Page").AddComponent<UI_Page>();
            var pop = new GameObject("Pop").AddComponent<PopPage>();
            var pageButton = new GameObject("PageButton").AddComponent<PageButton>();
            // Assigning a PageButton's UI_Page also sets its UI_Parents to the same page.
            pageButton.UI_Page = page;
            Assert.Same(page, pageButton.UI_Parents);
            var popButton = new GameObject("PopButton").AddComponent<PopButton>();
            // Setting _PopPage makes both PopPage and UI_Parents return the pop.
            popButton._PopPage = pop;
            Assert.Same(pop, popButton.PopPage);
            Assert.Same(pop, popButton.UI_Parents);
            // Clearing PopPage clears UI_Parents as well.
            popButton.PopPage = null;
            Assert.Null(popButton.UI_Parents);
        }

        [Fact]
        public void TheSimpleSubmitAndCloseButtonsCloseTheirPopThroughThePage()
        {
            Fresh();
            var pop = new GameObject("Pop").AddComponent<PopPage>();
            // Both buttons are built inside the pop before it becomes a prefab, so every live copy
            // has its own Close and Submit children to click.
            pop.PopCloseButton = Player.SceneBuilder.Button<PopSimplerCloseButton>("Close", pop.transform);
            pop.PopSumbitButton = Player.SceneBuilder.Button<PopSimpleSumbit>("Submit", pop.transform);
            // The pop is made a prefab so the page can create a live copy each time the pop is
            // selected.
            Host.MakePrefab(pop.gameObject);
            var page = new GameObject("Page").AddComponent<UI_Page>();
            page.PrePopPages.Add(pop);
            Host.Play();
            page.MyState = Statemachine.STATE.ACTIVATE;

            // With one prefab listed, 2 is out of range, so SelectPop falls back to 0 and opens
            // nothing; 1 opens the listed prefab, keyed 1 in LivePopPages.
            page.SelectPop = 2;
            Assert.Equal(0, page.SelectPop);
            Assert.Empty(page.LivePopPages);
            foreach (var button in new[] { "Close", "Submit" })
            {
                page.SelectPop = 1;
                var live = page.LivePopPages[1];
                Assert.Same(page, live.UI_Page);
                // Either button closes the live pop through its page: the pop is destroyed, leaves
                // LivePopPages and is removed from the page's Child list.
                Click(live.transform.Find(button).gameObject);
                Assert.Empty(page.LivePopPages);
                Assert.False(live);
                Assert.DoesNotContain(live, page.Child);
            }
        }
    }
}

/*
 * Runs the game from its start. The tests cover a first start through the intro, a minute of
 * animal income from a saved map, a restart that reloads an exited game, and the objects
 * E_Initialize builds. Saves are written with Save before Game(restart: true), so the game loads
 * them from disk. Time moves with Frames, and PlayTimeS is set just below a minute to set off the
 * per-minute payout.
 */
using System.IO;
using System.Linq;
using GarriVel;
using PointAndClick;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestScene;

namespace Tests
{
    public class StartTests
    {
        [Fact]
        public void AFirstStartFadesTheIntroInKoreanAndReachesTheInGamePage()
        {
            var gm = Game();
            Frames(5);
            const string intro = "Canvas/UI_ContentsArea/IntroUIPage(Clone)";
            Assert.Equal("클릭하여 시작", Text(intro + "/StartText"));
            // Five frames into the intro, its canvas group is a quarter faded in; by 35 frames it
            // is fully shown, and by 80 the game is INGAME with the Korean labels.
            Assert.Equal(0.25f, Find(intro).GetComponent<CanvasGroup>().alpha, 3);
            Frames(30);
            Assert.Equal(1f, Find(intro).GetComponent<CanvasGroup>().alpha);
            Frames(45);
            Assert.Equal(GameManagerBasic.GAMESTATE.INGAME, gm.MyGameState);
            Assert.Equal("구매", Text(UI + "UI_Layout/SetButton/Label"));
            Assert.Equal("옵션", Text(UI + "OptionButton/Label"));
            // Reaching INGAME writes both the save file and the option file under the persistent
            // data path.
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Save", "Save.bin")));
            Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Save", "Option.bin")));
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void EachMinuteEveryAnimalThatCanPayItsUpkeepEarns()
        {
            Fresh();
            // Animals are saved as (tile index, x, y); tile index 100 is a cow and 0 a chicken,
            // and the payout visits them in this order.
            Save(Coins(1), Animal(100, 0, 0), Animal(0, 3, 0), Animal(100, 0, 2));
            var gm = Game(restart: true);
            Frames(80);
            // 59.95 s plus one frame crosses the minute and runs one payout.
            gm.PlayTimeS = 59.95f;
            Frames(1);

            // The first cow can't pay 2 coins of upkeep from 1 and is skipped; the chicken's 5
            // coins then pay for the second cow, which earns 3 coins and a milk.
            Assert.Equal(Coins(7, 1).Arr, gm.PlayerMoney.Arr);
            var gets = Find("GetMoneyView/GetParent").GetComponentsInChildren<MoneyViewElement>();
            var uses = Find("GetMoneyView/UseParent").GetComponentsInChildren<MoneyViewElement>();
            // Labels sit 0.7 above the animal's tile and stack 0.3 apart: the chicken's coins sit
            // at (3, 0.7), while the second cow's upkeep label takes (0, 2.7), pushing its coins
            // to 3 and its milk to 3.3.
            Assert.Equal(new[] { (5f, "코인", 3f, 0.7f), (3f, "코인", 0f, 3f), (1f, "우유", 0f, 3.3f) },
                gets.Select(e => (e.Money, e.MoneyName.MyText, e.transform.position.x, e.transform.position.y)));
            Assert.Equal((2f, 0f, 2.7f), (Assert.Single(uses).Money, uses[0].transform.position.x, uses[0].transform.position.y));

            // Eleven frames later the labels are inactive, and GetComponentsInChildren skips
            // inactive objects, so the list is empty.
            Frames(11);
            Assert.Empty(Find("GetMoneyView/GetParent").GetComponentsInChildren<MoneyViewElement>());
            gm.PlayTimeS = 59.95f;
            Frames(1);
            // Now every cow can pay: the three hidden labels come back and two more are made.
            var again = Find("GetMoneyView/GetParent").GetComponentsInChildren<MoneyViewElement>();
            // The three hidden labels are reused first, in the same order, before new ones are
            // made.
            Assert.Equal(gets, again.Take(3));
            Assert.Equal(5, again.Length);
            // Second minute: the first cow pays 2 of 7 and earns 3 (8 coins, 2 milk), the chicken
            // adds 5 (13), and the second cow pays 2 and earns 3 (14) and a milk (3).
            Assert.Equal(Coins(14, 3).Arr, gm.PlayerMoney.Arr);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void ASecondStartShowsTheSavedAnimalsAndMoney()
        {
            var gm = Game();
            Frames(80);
            // The cow and the money change only in memory; the restarted game shows them, so
            // GameExit must write them before it requests the quit.
            gm.PlayerData.MapData.objectDatas.Add(Animal(100, -4, 1));
            gm.PlayerMoney = Coins(12);
            PointAndClickGameManager.GameExit();
            Assert.True(Host.QuitRequested);

            gm = Game(restart: true);
            Frames(80);
            var map = Find(Grid + "SetObjectField").GetComponent<UnityEngine.Tilemaps.Tilemap>();
            // The cow's saved corner (-4, 1) fills a 2×2 block on the object tilemap.
            Assert.Equal(new[] { (-4, 1), (-4, 2), (-3, 1), (-3, 2) }, Host.Tiles(map).Keys.Select(c => (c.x, c.y)).OrderBy(c => c));
            Click(UI + "MoneyViewerButton");
            // Money is shown with two decimals.
            Assert.Equal("12.00", Text(Pops + "PlayerMoneyViewPop(Clone)/List/Money0/Amount"));
        }

        [Fact]
        public void EInitializeBuildsTheManagersCamerasCanvasAndContentAreas()
        {
            Fresh();
            var gm = Player.SceneBuilder.PointAndClick();
            // E_Initialize(true) builds the managers without Play, and their children come in this
            // fixed order.
            gm.E_Initialize(true);
            var children = Enumerable.Range(0, gm.transform.childCount).Select(i => gm.transform.GetChild(i).name);
            Assert.Equal(new[] { "IntroManager", "InGameManager", "EndManager", "InGameCameraManager", "UI_CameraManager" }, children);
            Assert.IsType<IntroPageManager>(gm.IntroPage);
            Assert.IsType<EndPageManager>(gm.EndPage);

            var canvas = UI_Camera.Get.Canvas;
            Assert.Same(Object.FindObjectOfType<Canvas>(), canvas);
            Assert.True(canvas.GetComponent<CanvasScaler>() && canvas.GetComponent<GraphicRaycaster>());
            // The world-space canvas is on layer 5, and the UI camera, a child of the canvas,
            // culls to that layer alone (1 << 5), so it draws only the canvas.
            Assert.Equal((RenderMode.WorldSpace, 5), (canvas.renderMode, canvas.gameObject.layer));
            var ui = UI_Camera.Get.Camera;
            Assert.Same(canvas.transform, ui.transform.parent);
            Assert.Equal((true, 1 << 5, -100f, 1f), (ui.orthographic, ui.cullingMask, ui.transform.localPosition.z, ui.depth));
            Assert.Equal(new Vector2(1920, 1080), canvas.GetComponent<CanvasScaler>().referenceResolution);
            Assert.Equal(("MainCamera", 31), (InGameCamera.Get.Camera.tag, InGameCamera.Get.Camera.cullingMask));
            // Only the UI contents area goes under the canvas; the in-game contents area stays at
            // the scene root.
            Assert.Same(canvas.transform, gm.UIContentsArea.parent);
            Assert.Null(gm.InGameContentsArea.parent);
            // The TextManager's object carries a single TextManager component, so initialising
            // adds no duplicate.
            Assert.Single(Object.FindObjectOfType<TextManager>().gameObject.GetComponents<TextManager>());
            Assert.True(SoundManager.Get.BGM_Object.loop);
        }
    }
}

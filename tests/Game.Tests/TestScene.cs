using System;
using System.IO;
using GarriVel;
using PointAndClick;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test on a fresh scene whose data folder is a copy of the shipped CSV files and
    /// whose save folder is empty, both in a folder of the test's own.
    /// </summary>
    public static class TestScene
    {
        public static string Root { get; private set; }

        public static void Fresh()
        {
            System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            Root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "CSV"), Path.Combine(Root, "Data", "CSV"));
            Host.DataPath = Path.Combine(Root, "Data");
            Host.PersistentDataPath = Path.Combine(Root, "Persistent");
            Reset();
        }

        /// <summary>An empty scene in edit mode, keeping the data and save folders.</summary>
        static void Reset()
        {
            Host.Reset();
            TextManager.Get = null;
            GameManagerBasic.Get = null;
            PointAndClickDataManager.BuyValidMoneyIndex = PointAndClickDataManager.UsingValidMoneyIndex = null;
            PointAndClickDataManager.UpgradeValidMoneyIndex = PointAndClickDataManager.GetValidMoneyIndex = null;
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from))
                File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(from))
                Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        /// <summary>The PointAndClick scene as the player builds it, playing.</summary>
        public static PointAndClickGameManager Game(bool restart = false)
        {
            if (restart)
                Reset();
            else
                Fresh();
            var gm = SceneBuilder.PointAndClick();
            Host.Play();
            return gm;
        }

        /// <summary>Runs frames and the end of the command, as the player's frames command does.</summary>
        public static void Frames(int n, float seconds = 0.1f)
        {
            for (int i = 0; i < n; i++)
                Host.Frame(seconds);
        }

        public static GameObject Find(string path) => Program.Find(path);
        public const string UI = "Canvas/UI_ContentsArea/InGameUIPage(Clone)/";
        public const string Pops = "Canvas/UI_ContentsArea/PopArea/";
        public const string Grid = "InGameContentsArea/InGamePage(Clone)/ContentsArea/GridSystem/";

        /// <summary>Clicks as the player's click command does, destroys carried out at its end.</summary>
        public static void Click(string path) => Click(Find(path));
        public static void Click(GameObject target)
        {
            Host.Click(target);
            Host.EndCommand();
        }
        public static string Text(string path) => Find(path).GetComponent<TMPro.TMP_Text>().text;

        /// <summary>Writes a save holding the money and the placed animals, as the game saves it.</summary>
        public static void Save(TotalMoney money, params SetTile[] tiles)
        {
            var dm = new PointAndClickDataManager();
            var data = (PlayerSaveData)dm.PlayerData;
            data.HaveMoney = money;
            data.MapData.objectDatas.AddRange(tiles);
            dm.PlayerDataSave();
        }

        public static SetTile Animal(int id, int x, int y) => new SetTile { TileIndex = id, PosX = x, PosY = y, SizeX = id == 0 ? 1 : 2, SizeY = id == 0 ? 1 : 2 };

        public static TotalMoney Coins(float coins, float milk = 0)
        {
            var t = new TotalMoney();
            t.Data[0] = Money((0, coins));
            t.Data[1] = Money((0, milk));
            return t;
        }

        /// <summary>Sets up the text manager alone, with the shipped texts imported.</summary>
        public static GlobalTextTable Texts()
        {
            var table = ScriptableObject.CreateInstance<GlobalTextTable>();
            table.CSV_DataImport();
            var manager = new GameObject("TextManager").AddComponent<PointAndClickTextManager>();
            manager.GlobalTextTable = table;
            manager.Initialized();
            return table;
        }

        public static Money Money(params (int slot, float amount)[] slots)
        {
            var m = new Money();
            var arr = m.Arr;
            foreach (var (slot, amount) in slots)
                arr[slot] = amount;
            m.Arr = arr;
            return m;
        }
    }
}

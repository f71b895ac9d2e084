using System;
using System.IO;
using GarriVel;
using PointAndClick;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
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
            Host.Reset();
            Root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
            Copy(Path.Combine(AppContext.BaseDirectory, "CSV"), Path.Combine(Root, "Data", "CSV"));
            Host.DataPath = Path.Combine(Root, "Data");
            Host.PersistentDataPath = Path.Combine(Root, "Persistent");
            TextManager.Get = null;
            GameManagerBasic.Get = null;
            PointAndClickDataManager.BuyValidMoneyIndex = null;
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
        public static PointAndClickGameManager Game()
        {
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

/*
 * Tests the game's data layer against files on disk. It covers saving and reloading player and
 * option data through the data managers, loading the animal and status CSV tables and writing them
 * back out, and importing, expanding and exporting localized texts. It also covers the
 * slot-by-slot arithmetic and comparisons of Money and TotalMoney. Every test except the money
 * ones begins with Fresh, and several take their text table from Texts. Round-trip tests build a
 * second manager or table and read back what the first one wrote.
 */
using System.IO;
using System.Linq;
using GarriVel;
using PointAndClick;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Tests.TestScene;

namespace Tests
{
    public class SaveTests
    {
        /// <summary>
        /// Both Save.bin and Option.bin are expected in a Save folder under the persistent data
        /// path.
        /// </summary>
        static string SavePath(string file) => Path.Combine(Application.persistentDataPath, "Save", file);

        [Fact]
        public void PlayerDataCallOnAnEmptyFolderWritesTheSaveAndReadsItBack()
        {
            Fresh();
            var dm = new PointAndClickDataManager();
            dm.PlayerDataCall();
            Assert.True(File.Exists(SavePath("Save.bin")));
            // The data created for a missing save starts with no placed map objects.
            Assert.Empty(((PlayerSaveData)dm.PlayerData).MapData.objectDatas);
        }

        [Fact]
        public void MoneyInSeveralCurrenciesAndAPlacedTileComeBackFromTheSave()
        {
            Fresh();
            var dm = new PointAndClickDataManager();
            var data = (PlayerSaveData)dm.PlayerData;
            // Entry 0 gets 5.5 in slot 0 and 2 in slot 39, so a fraction and the far end of the
            // slots both have to survive the file. Entry 4 is the last of the five entries.
            data.HaveMoney.Data[0] = Money((0, 5.5f), (39, 2));
            data.HaveMoney.Data[4] = Money((7, 3));
            // The negative PosX and the fractional CorrectionValue check that sign and fraction
            // are kept.
            data.MapData.objectDatas.Add(new SetTile { TileIndex = 100, PosX = -3, PosY = 2, SizeX = 2, SizeY = 2, CorrectionValue = 1.5f });
            dm.PlayerDataSave();

            // A new manager holds nothing from the first one in memory, so what it reads comes
            // from Save.bin.
            var loaded = new PointAndClickDataManager();
            loaded.PlayerDataCall();
            var back = (PlayerSaveData)loaded.PlayerData;
            Assert.Equal(data.HaveMoney.Arr, back.HaveMoney.Arr);
            var tile = Assert.Single(back.MapData.objectDatas);
            Assert.Equal((100, -3, 2, 2, 2, 1.5f), (tile.TileIndex, tile.PosX, tile.PosY, tile.SizeX, tile.SizeY, tile.CorrectionValue));
        }

        [Fact]
        public void OptionDataCallOnAnEmptyFolderGivesKoreanAndWritesTheOptionFile()
        {
            Fresh();
            var dm = new PointAndClickDataManager();
            dm.OptionDataCall();
            // 2 is the index of Kr among the languages Basic, En and Kr.
            Assert.Equal(2, ((PointAndClickOptionData)dm.OptionData).Language);
            Assert.True(File.Exists(SavePath("Option.bin")));

            ((PointAndClickOptionData)dm.OptionData).Language = 1;
            dm.OptionData.BGM = 0.25f;
            dm.OptionDataSave();
            var again = new PointAndClickDataManager();
            again.OptionDataCall();
            Assert.Equal((1, 0.25f), (((PointAndClickOptionData)again.OptionData).Language, again.OptionData.BGM));
        }

        [Fact]
        public void TheBasicDataManagerKeepsItsPlayerDataWhenThereIsNoSave()
        {
            Fresh();
            var dm = new DataManager();
            var data = dm.PlayerData;
            dm.PlayerDataCall();
            Assert.Same(data, dm.PlayerData);
            // Unlike the point-and-click manager, the basic one keeps the same data object and
            // writes no Save.bin.
            Assert.False(File.Exists(SavePath("Save.bin")));
        }
    }

    public class TableTests
    {
        [Fact]
        public void TheAnimalTableReadsTheShippedFileAndRegistersItsTexts()
        {
            Fresh();
            var texts = Texts();
            var table = new BasicAnimalTable();
            Assert.True(table.CSV_Data_Call());

            // The table is looked up by tile index: 0 gives the chicken, a 1 by 1 tile that costs
            // nothing, and 100 gives the cow, a 2 by 2 tile costing 10 in slot 0.
            var chicken = table.PickingTable[0];
            Assert.Equal((0, 1, 1), (chicken.TileInfo.TileIndex, chicken.TileInfo.SizeX, chicken.TileInfo.SizeY));
            Assert.All(chicken.BuyCost.Arr, v => Assert.Equal(0, v));
            var cow = table.PickingTable[100];
            Assert.Equal((100, 2, 2, 10f), (cow.TileInfo.TileIndex, cow.TileInfo.SizeX, cow.TileInfo.SizeY, cow.BuyCost.M_0));

            // Language 0 is Basic, 1 is En and 2 is Kr.
            Assert.Equal("Cow", texts.GetText(cow.AnimalNameCode, 1));
            Assert.Equal("소", texts.GetText(cow.AnimalNameCode, 2));
            Assert.Equal("Free, earns coins.", texts.GetText(chicken.AnimalInfoTextCode, 0));
            Assert.Equal("하루 종일 모이를 쪼는 닭.", texts.GetText(chicken.AnimalBasicTextCode, 2));

            // A comma in a row's text keeps the fields after it in their places.
            var rows = CSVReader.Read(CSV_DataManager.CSV_DefaultDirectory + "/Animals/BasicTable.csv");
            // rows[1] is the cow's row. Only its English info text changes, and after SetData the
            // Korean name 소 must still be in place.
            rows[1]["EnInfo"] = "Costs coins, earns milk.";
            table.SetData(rows);
            Assert.Equal(("Costs coins, earns milk.", "소"), (texts.GetText(cow.AnimalInfoTextCode, 1), texts.GetText(cow.AnimalNameCode, 2)));
        }

        [Fact]
        public void TheStatusTableReadsEachAnimalsFourTotals()
        {
            Fresh();
            var table = new ObjectStatusTable();
            Assert.True(table.CSV_Data_Call());
            var cow = table.PickingTable[100];
            // Each of the four totals is a TotalMoney. The cow costs 10 to buy, 50 to upgrade and
            // 2 to use, and it earns 3 in entry 0 and 1 in entry 1.
            Assert.Equal((10f, 50f, 2f, 3f, 1f), (cow.BuyCost.Data[0].M_0, cow.UpgradeCost.Data[0].M_0, cow.UsingCost.Data[0].M_0, cow.GetMoney.Data[0].M_0, cow.GetMoney.Data[1].M_0));
            Assert.Equal(5f, table.PickingTable[0].GetMoney.Arr[0]);
        }

        [Fact]
        public void CsvDataMakeWritesWhatCsvDataCallReadsBack()
        {
            Fresh();
            Texts();
            var animals = new BasicAnimalTable();
            animals.CSV_Data_Call();
            var status = new ObjectStatusTable();
            status.CSV_Data_Call();
            // The copies are written under Root, so reading them back cannot pick up the shipped
            // files.
            string animalPath = Path.Combine(Root, "animals.csv"), statusPath = Path.Combine(Root, "status.csv");
            animals.CSV_Data_Make(animalPath);
            status.CSV_Data_Make(statusPath);

            var animalsBack = new BasicAnimalTable();
            Assert.True(animalsBack.CSV_Data_Call(animalPath));
            // Rows are compared in order through their text form.
            Assert.Equal(animals.basicAnimalDatas.Select(a => a.ToString()), animalsBack.basicAnimalDatas.Select(a => a.ToString()));
            var statusBack = new ObjectStatusTable();
            Assert.True(statusBack.CSV_Data_Call(statusPath));
            Assert.Equal(status.Datas.Select(s => s.ToString()), statusBack.Datas.Select(s => s.ToString()));
        }

        [Fact]
        public void CallingAMissingFileReturnsFalseAndKeepsTheData()
        {
            Fresh();
            var status = new ObjectStatusTable();
            status.CSV_Data_Call();
            var before = status.Datas;
            Assert.False(status.CSV_Data_Call(Path.Combine(Root, "missing.csv")));
            // A failed call does not replace the list.
            Assert.Same(before, status.Datas);
        }
    }

    public class TextTests
    {
        [Fact]
        public void ImportTakesTheLanguagesFromTheHeaderAndHasEveryTemplateCode()
        {
            Fresh();
            var texts = Texts();
            Assert.Equal(new[] { "Basic", "En", "Kr" }, texts.Language);
            foreach (var table in texts.PickingTextTable)
                Assert.All(System.Enum.GetValues<TextTemplateCode>(), c => Assert.True(table.ContainsKey((int)c)));
            Assert.Equal("배경음", texts.GetText((int)TextTemplateCode.BGM, 2));
            Assert.Equal("MoneyClass_1_2", texts.GetText((int)TextTemplateCode.MoneyClass_1_2, 1));
        }

        [Fact]
        public void GetTextExpandsReferencesTurnsPercentIntoCommasAndFilters()
        {
            Fresh();
            // The filter row maps the keyword cost to price in English.
            File.WriteAllLines(Path.Combine(CSV_DataManager.CSV_DefaultDirectory, "LocalizationTextSet", "Default_Filter.csv"),
                new[] { "KeyWord,Basic,En,Kr", "cost,cost,price,비용" });
            var texts = Texts();
            // In English, $16$ expands to "Buy", % becomes a comma, and $17$ expands to "Buy
            // price" after filtering, giving "Buy,Buy price!".
            texts.TextSetDataInput(new BasicTextSet { Code = 50, Text = "$16$%$17$!" }, 1, true);
            Assert.Equal("Buy,Buy price!", texts.GetText(50, 1));
            // Language 3 is past Basic, En and Kr, so the code itself comes back as text.
            Assert.Equal("17", texts.GetText(17, 3));
        }

        [Fact]
        public void ExportThenImportKeepsTheTexts()
        {
            Fresh();
            // The filter file has a language more than the text file, which decides the languages.
            File.WriteAllLines(Path.Combine(CSV_DataManager.CSV_DefaultDirectory, "LocalizationTextSet", "Default_Filter.csv"),
                new[] { "KeyWord,Basic,En,Kr,Jp", "cost,cost,price,비용,値段" });
            var texts = Texts();
            // Languages 0 to 2 each get "Hello%" plus their index; after export and import, the %
            // reads back as a comma, as in "Hello,0".
            for (int lan = 0; lan < 3; lan++)
                texts.TextSetDataInput(new BasicTextSet { Code = 60, Text = "Hello%" + lan }, lan, true);
            texts.CSV_DataExport();
            var again = ScriptableObject.CreateInstance<GlobalTextTable>();
            again.CSV_DataImport();
            Assert.Equal(new[] { "Hello,0", "Hello,1", "Hello,2" }, Enumerable.Range(0, 3).Select(l => again.GetText(60, l)));
            // Template texts and the filtered code 17 survive the export and import.
            Assert.Equal("Effects", again.GetText((int)TextTemplateCode.OPTIONSOUND, 1));
            Assert.Equal("Buy price", again.GetText(17, 1));
        }

        [Fact]
        public void TheTextManagerReadsTheSelectedLanguageAndGivesTheCodePastTheList()
        {
            Fresh();
            Texts();
            TextManager.Get.NowSelectLanguage = 1;
            Assert.Equal("Buy", TextManager.Get.GetText(16));
            // Language 4 is past the list, so code 16 comes back as "16".
            TextManager.Get.NowSelectLanguage = 4;
            Assert.Equal("16", TextManager.Get.GetText(16));
        }

        [Fact]
        public void TextSetElementsFillsAUnityTextAndATextMeshProText()
        {
            Fresh();
            Texts();
            TextManager.Get.NowSelectLanguage = 2;
            var plain = new GameObject("Plain");
            var text = plain.AddComponent<Text>();
            var e = plain.AddComponent<TextSetElements>();
            e.TextCode = 16;
            // With Kr selected, the element finds the Unity Text and fills it from code 16 with
            // 구매.
            e.Initialize();
            var tmpObject = new GameObject("Tmp");
            var tmp = tmpObject.AddComponent<TextMeshProUGUI>();
            var t = tmpObject.AddComponent<TextSetElements>();
            t.MyTextTemplate = TextTemplateCode.OPTION;
            // This element finds the TextMeshPro text and fills it from the OPTION template with
            // 옵션.
            t.Initialize();
            Assert.Equal(("구매", "옵션"), (text.text, tmp.text));
            // Setting MyText writes to the text at once, turning % into a comma.
            t.MyText = "a%b";
            Assert.Equal("a,b", tmp.text);
            // The manager lists e before t.
            Assert.Equal(new[] { e, t }, TextManager.Get.TextSetElements);
        }
    }

    public class MoneyTests
    {
        [Fact]
        public void TheTextFormReadsBack()
        {
            var m = Money((0, 5), (1, 2.5f), (39, 7));
            // Each slot is written as M_, slot, _ and amount, zero slots included: slot 2 is 0, so
            // it prints "M_2_0".
            Assert.StartsWith("M_0_5M_1_2.5M_2_0", m.ToString());
            var back = new Money();
            back.SetData(m.ToString());
            Assert.Equal(m.Arr, back.Arr);

            var total = new TotalMoney();
            total.Data[3] = m;
            var totalBack = new TotalMoney();
            // A TotalMoney's text form reads back the same way, here with m in entry 3.
            totalBack.SetData(total.ToString());
            Assert.Equal(total.Arr, totalBack.Arr);
        }

        [Fact]
        public void ArithmeticWorksSlotBySlotAndLeavesTheOperands()
        {
            var a = Money((0, 5), (2, 1));
            var b = Money((0, 2), (1, 3));
            // With a = (5, 0, 1) and b = (2, 3, 0), a - b gives (3, -3, 1), so a slot may go
            // negative.
            Assert.Equal(Money((0, 7), (1, 3), (2, 1)).Arr, (a + b).Arr);
            Assert.Equal(Money((0, 3), (1, -3), (2, 1)).Arr, (a - b).Arr);
            Assert.Equal(Money((0, 10), (2, 2)).Arr, (a * 2).Arr);
            // The operators return new values, and a is unchanged after all three.
            Assert.Equal(Money((0, 5), (2, 1)).Arr, a.Arr);

            var t = new TotalMoney();
            t.Data[1] = a;
            var u = new TotalMoney();
            u.Data[1] = b;
            // TotalMoney applies the same operations entry by entry.
            Assert.Equal((a + b).Arr, (t + u).Data[1].Arr);
            Assert.Equal((a - b).Arr, (t - u).Data[1].Arr);
            Assert.Equal((a * 0.5f).Arr, (t * 0.5f).Data[1].Arr);
        }

        [Fact]
        public void AtLeastHoldsSlotBySlotAndGreaterOnlyWhenEverySlotIsGreater()
        {
            var more = Money((0, 5), (1, 5));
            var less = Money((0, 5), (1, 3));
            Assert.True(more >= less);
            Assert.False(less >= more);
            Assert.True(less <= more);
            // more is not greater than less because slot 0 is 5 in both; > needs every slot
            // strictly greater, including the zero slots.
            Assert.False(more > less);
            var ones = new Money { Arr = Enumerable.Repeat(1f, 40).ToArray() };
            // Only when all 40 slots hold 1 against zeros does > hold.
            Assert.True(ones > new Money());
            Assert.True(new Money() < ones);

            var rich = new TotalMoney();
            rich.Data[2] = more;
            var poor = new TotalMoney();
            poor.Data[2] = less;
            Assert.True(rich >= poor);
            Assert.False(poor >= rich);
            Assert.False(rich > poor);
            var all = new TotalMoney();
            for (int i = 0; i < 5; i++)
                all.Data[i] = ones;
            // For TotalMoney, > likewise needs every slot of all five entries to be greater.
            Assert.True(all > new TotalMoney());

            // Each entry holds one more coin but less milk, so neither total is more.
            var coins = new TotalMoney();
            var milk = new TotalMoney();
            for (int i = 0; i < 5; i++)
            {
                coins.Data[i] = Money((0, 1));
                milk.Data[i] = Money((1, 5));
            }
            Assert.False(coins > milk);
            // coins >= milk fails at slot 1, where 0 is less than 5.
            Assert.False(coins >= milk);
        }
    }
}

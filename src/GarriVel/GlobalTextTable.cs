/*
 * Keeps localized text as one table of code-and-text entries per language, plus one
 * keyword-replacement filter table per language, all indexed in step with the Language column
 * names. Import reads a CSV from the LocalizationTextSet folder and writes one from the current
 * data first if it is missing. It then takes Language from the header and rebuilds the tables;
 * text import also adds every TextTemplateCode value the file lacks. GetText looks codes up
 * through lazily built per-language dictionaries, expands $-delimited code references, turns %
 * into commas and runs the filters. Export writes the tables back with one column per language.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GarriVel
{
    /// <summary>
    /// 언어 선택이 가능한 전역 텍스트 컨트롤러
    /// 언어별 csv파일들이 있으며 그 데이터를 불러오고 데이터의 텍스트를 뽑아서 사용한다
    /// 영어 대문자, 소문자, 특수문자, 한글이 전부 섞인 긴 글자를 효율적으로 불러오기위해 컨트롤러가 존재한다
    /// 이 데이터는 csv에서 데이터를 받아와서 수정할수있다.
    /// 본인만의 csv데이터를 만들어서 본인만의 게임텍스트컨트롤러를 만들수있다.
    /// </summary>
    [CreateAssetMenu(fileName = "GlobalTextTable", menuName = "ScriptableObject/GlobalTextTable")]
    public class GlobalTextTable : ScriptableObject
    {

        /// <summary>
        /// One table per language, in the same order as Language; GetText reads dictionaries built
        /// from these lists, so edits here reach it only after a rebuild.
        /// </summary>
        public List<TempTextTable> TextTables = new List<TempTextTable>();
        /// <summary>
        /// Per language, Key-to-Swap replacements that GetText applies in list order to the
        /// finished text.
        /// </summary>
        public List<TextFilterTable> TextFilterTables = new List<TextFilterTable>();
        public List<FontSet> FontSetting = new List<FontSet>();
        /// <summary>
        /// Column names from the CSV header without its first column; every language index in this
        /// class is a position in this array.
        /// </summary>
        public string[] Language = new string[0];
        //언어별 데이터를 특정 추상화된 자료구조에 넣어야 하는데 
        //enum 을 키값으로 해서 데이터를 정렬해서 진행하는데 이러면 enum을 수정할때마다 switch case문이 추가되어야하므로 난잡해진다
        //리스트로 자동 생성되도록 변경한다 언어를 변경해서 GetText함수가 호출되면
        //해당 언어들의 리스트중 PickingTextTable 을 반환해준다
        private List<Dictionary<int, BasicTextSet>> _PickingTextTable;
        /// <summary>
        /// Rebuilt when missing or when its count differs from TextTables; a rebuild makes one
        /// dictionary per Language entry, so the cached value is reused only while Language and
        /// TextTables have the same length, as both imports leave them.
        /// </summary>
        public List<Dictionary<int, BasicTextSet>> PickingTextTable
        {
            get
            {

                if (_PickingTextTable == null)
                {
                    PickingTableInitialize();
                }
                else
                {
                    if (_PickingTextTable.Count != TextTables.Count)
                    {
                        PickingTableInitialize();
                    }
                }
                return _PickingTextTable;
            }
        }

        public string Default_CSV_FilterTableName = "Default_Filter";
        public string Default_CSV_TextTableName = "Default_TextTable";
        /// <summary>
        /// 해당 코드의 텍스트를 반환한다
        /// </summary>
        /// <param name="code"></param>
        /// <param name="_Language"></param>
        public string GetText(int code, int _Language = 0)
        {
            // A language index beyond Language returns the code itself as text; a code missing
            // from that language's dictionary makes the indexer throw KeyNotFoundException.
            if (Language.Length > _Language)
            {
                string rt = PickingTextTable[_Language][code].Text;
                // Splitting on $ finds references: stored text "Hi $12$!" splits into "Hi ", "12"
                // and "!", and the middle piece starts and ends with a digit, so it becomes code
                // 12's text between "Hi " and "!".
                string[] ss = rt.Split('$');
                if (ss.Length > 1)
                {
                    rt = "";
                    for (int i = 0; i < ss.Length; i++)
                    {
                        // Empty pieces, such as the one between two adjacent $ signs, are dropped;
                        // a referenced text is inserted as stored, so any $ inside it is not
                        // expanded again.
                        if (ss[i].Length > 0)
                        {
                            // A piece that is not a whole number, such as "1 to 2", stays as text.
                            if (ss[i][0] >= '0' && ss[i][0] <= '9' && ss[i][ss[i].Length - 1] >= '0' && ss[i][ss[i].Length - 1] <= '9' && int.TryParse(ss[i], out int ind))
                            {
                                rt += PickingTextTable[_Language][ind].Text;
                            }

                            else
                            {
                                rt += ss[i];
                            }
                        }
                    }
                }
                // This runs after expansion, so % in referenced texts also becomes a comma, and
                // before the filters, so filter keys see commas rather than %.
                rt = rt.Replace('%', ',');
                if (TextFilterTables.Count > _Language)
                {
                    // Each replacement works on the output of the previous ones, so filter order
                    // matters; a language with no filter table is returned unfiltered.
                    for (int i = 0; i < TextFilterTables[_Language].Datas.Count; i++)
                    {
                        rt = rt.Replace(TextFilterTables[_Language].Datas[i].Key, TextFilterTables[_Language].Datas[i].Swap);
                    }
                }
                return rt;
            }
            return code.ToString();
        }
        public string CSV_Directory
        {
            get
            {
                string value = "LocalizationTextSet";
                // Every path built from this property creates the folder under
                // CSV_DataManager.CSV_DefaultDirectory if it is absent; the returned value is only
                // the folder name.
                if (!System.IO.Directory.Exists(CSV_DataManager.CSV_DefaultDirectory + "/" + value))
                {
                    System.IO.Directory.CreateDirectory(CSV_DataManager.CSV_DefaultDirectory + "/" + value);
                }
                return value;
            }
        }

        private string[] TextTableKey
        {
            get
            {
                // An empty Language array is replaced for good with a single "Basic" column;
                // Language {A, B} gives the header {"Code", A, B}.
                if (Language.Length == 0) Language = new string[] { "Basic" };
                string[] value = new string[Language.Length + 1];
                value[0] = "Code";
                for (int i = 0; i < Language.Length; i++)
                {
                    value[i + 1] = Language[i];
                }
                return value;
            }
        }

        private string[] FilterTalbelKey
        {
            get
            {
                if (Language.Length == 0) Language = new string[] { "Basic" };
                string[] value = new string[Language.Length + 1];
                value[0] = "KeyWord";
                for (int i = 0; i < Language.Length; i++)
                {
                    value[i + 1] = Language[i];
                }
                return value;
            }
        }
        private void PickingTableInitialize()
        {
            List<Dictionary<int, BasicTextSet>> tb = new List<Dictionary<int, BasicTextSet>>();

            // A language with no entry in TextTables still gets an empty dictionary, so only
            // lookups of codes can fail, not the language index.
            for (int j = 0; j < Language.Length; j++)
            {
                Dictionary<int, BasicTextSet> dc = new Dictionary<int, BasicTextSet>();

                if (TextTables.Count > j)
                {
                    for (int i = 0; i < TextTables[j].Datas.Count; i++)
                    {
                        // When a code appears twice in one language's list, the later entry wins
                        // in the dictionary while both stay in TextTables.
                        if (!dc.ContainsKey(TextTables[j].Datas[i].Code))
                        {
                            dc.Add(TextTables[j].Datas[i].Code, TextTables[j].Datas[i]);
                        }

                        else
                        {
                            dc[TextTables[j].Datas[i].Code] = TextTables[j].Datas[i];
                        }
                    }


                }
                tb.Add(dc);
            }
            this._PickingTextTable = tb;

        }




        public void CSV_DataCall()
        {
        }
        public void CSV_DataImport()
        {
            // Both imports reset Language from their own file header, so the text table, imported
            // second, decides the final language list.
            FilterTable_CSV_DataImport();
            TextTalbe_CSV_DataImport();
        }
        public void CSV_DataExport()
        {
            FilterTable_CSV_DataExport();
            TextTalbe_CSV_DataExport();
        }

        /// <summary>
        /// Takes the keys of the first data row after skipping the first one, the Code or KeyWord
        /// column: a header Code,A,B yields Language {A, B}; with no rows Language becomes
        /// {"Basic"}.
        /// </summary>
        void LanguageSetting(List<Dictionary<string, object>> data)
        {
            string[] rt = new string[] { "Basic" };
            if (data.Count > 0 && data[0] != null)
            {
                List<string> ver = new List<string>();
                int i = 0;
                foreach (KeyValuePair<string, object> a in data[0])
                {
                    if (i == 0)
                    {
                        i = i + 1;
                    }
                    else
                    {
                        ver.Add(a.Key);
                    }
                }
                rt = new string[ver.Count];
                for (int j = 0; j < ver.Count; j++)
                {
                    rt[j] = ver[j];
                }
            }
            Language = rt;
        }

        /// <summary>
        /// One entry per TextTemplateCode value, with the enum member name as text, goes to every
        /// language without overwrite, so codes already loaded from the CSV keep their text, and
        /// one object is shared by every language that lacked the code.
        /// </summary>
        void DefaultTextSet()
        {
            foreach (TextTemplateCode i in System.Enum.GetValues(typeof(TextTemplateCode)))
            {
                BasicTextSet temp = new BasicTextSet();
                temp.Code = (int)i;
                temp.Text = i.ToString();
                for (int j = 0; j < Language.Length; j++)
                {
                    TextSetDataInput(temp, j, false);
                }
            }
        }
        /// <summary>
        /// 해당 텍스트만 데이터 세팅한다 텍스트가 없으면 집어넣고 있으면 수정이 되냐 안되냐는 overwrite에 달린다
        /// </summary>
        /// <param name="_Language"></param>
        /// <param name="data"></param>
        public void TextSetDataInput(BasicTextSet data, int _Language, bool overwrite = false)
        {
            SetDirty();
            if (_Language < Language.Length)
            {
                // Rebuilding first makes entries added by earlier calls visible, because
                // TextTables can grow without its language count changing; the call needs a table
                // at _Language, and an index outside Language does nothing beyond SetDirty. A new
                // entry also goes into the dictionary, so GetText finds it without another rebuild.
                PickingTableInitialize();
                if (!PickingTextTable[_Language].ContainsKey(data.Code))
                {
                    TextTables[_Language].Datas.Add(data);
                    PickingTextTable[_Language].Add(data.Code, data);
                }
                else
                {
                    // The dictionary holds the same entry object as TextTables, so setting Text
                    // here also changes the serialized list.
                    if (overwrite) PickingTextTable[_Language][data.Code].Text = data.Text;
                }
            }
        }

        public void FilterTable_CSV_DataImport()
        {
            FilterTable_CSV_DataImport(Default_CSV_FilterTableName);
        }
        /// <summary>
        /// 해당 csv파일을 읽어와서 텍스트 필터를 세팅합니다.
        /// </summary>
        /// <param name="fileName"></param>
        public void FilterTable_CSV_DataImport(string fileName)
        {
            SetDirty();

            // On first use there is no file yet; exporting the current tables first gives the
            // reader at least a header row.
            if (!System.IO.File.Exists(CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv"))
            {
                //최초 파일 입출력시 파일이 없으면 셋팅해줌
                FilterTable_CSV_DataExport(fileName);
            }

            List<Dictionary<string, object>> data = CSVReader.Read(CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv");
            LanguageSetting(data);
            // Old filters are discarded and one empty table is made per language, so each CSV row
            // lands at the same index in every language.
            TextFilterTables = new List<TextFilterTable>();
            for (int i = 0; i < Language.Length; i++)
            {
                TextFilterTables.Add(new TextFilterTable());
            }

            for (int i = 0; i < data.Count; i++)
            {
                for (int j = 0; j < Language.Length; j++)
                {
                    TextFilter temp = new TextFilter();
                    // Every language gets the row's KeyWord as Key; a language column missing from
                    // the row keeps the key as Swap, which makes that filter change nothing.
                    temp.Key = data[i][FilterTalbelKey[0]].ToString();
                    if (data[i].ContainsKey(Language[j]))
                    {
                        temp.Swap = data[i][Language[j]].ToString();
                    }
                    else
                    {

                        temp.Swap = data[i][FilterTalbelKey[0]].ToString();
                    }
                    TextFilterTables[j].Datas.Add(temp);
                }
            }
        }


        public void TextTalbe_CSV_DataImport()
        {
            TextTalbe_CSV_DataImport(Default_CSV_TextTableName);
        }
        /// <summary>
        /// 해당 csv파일을 읽어와서 텍스트 세팅한다
        /// </summary>
        /// <param name="fileName"></param>
        public void TextTalbe_CSV_DataImport(string fileName)
        {
            SetDirty();
            if (!System.IO.File.Exists(CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv"))
            {
                //최초 파일 입출력시 파일이 없으면 셋팅해줌
                TextTalbe_CSV_DataExport(fileName);
            }

            List<Dictionary<string, object>> data = CSVReader.Read(CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv");
            LanguageSetting(data);
            // Replaces all text tables, so entries added by TextSetDataInput but never exported
            // are lost.
            TextTables = new List<TempTextTable>();
            for (int i = 0; i < Language.Length; i++)
            {
                TextTables.Add(new TempTextTable());
            }
            for (int i = 0; i < data.Count; i++)
            {
                for (int j = 0; j < Language.Length; j++)
                {
                    BasicTextSet temp = new BasicTextSet();

                    // The Code column must parse as an int, or int.Parse throws; a language column
                    // missing from the row falls back to the code string as text.
                    temp.Code = int.Parse(data[i][TextTableKey[0]].ToString());
                    if (data[i].ContainsKey(Language[j]))
                    {
                        temp.Text = data[i][Language[j]].ToString();
                    }
                    else
                    {
                        temp.Text = data[i][TextTableKey[0]].ToString();
                    }
                    TextTables[j].Datas.Add(temp);
                }
            }

            //모든 언어에 기본적인 텍스트 리스트를 기입합니다.
            DefaultTextSet();
        }
        public void FilterTable_CSV_DataExport()
        {
            FilterTable_CSV_DataExport(Default_CSV_FilterTableName);
        }
        /// <summary>
        /// 텍스트 필터 데이터를 해당 csv파일로 저장합니다.
        /// </summary>
        /// <param name="fileName"></param>
        public void FilterTable_CSV_DataExport(string fileName)
        {

            if (TextFilterTables == null)
            {
                TextFilterTables = new List<TextFilterTable>();
            }
            if (TextFilterTables.Count == 0)
            {
                TextFilterTables.Add(new TextFilterTable());
            }
            if (TextFilterTables[0].Datas == null)
            {
                TextFilterTables[0].Datas = new List<TextFilter>();
            }
            // Rows follow language 0's order, and each language's Swap is taken at the same index
            // i, so entries match by position, not by key; a shorter language list, or a language
            // with no filter table, writes the key instead. There is one column per Language entry.
            string[][] rows = new string[TextFilterTables[0].Datas.Count + 1][];
            rows[0] = FilterTalbelKey;
            for (int i = 0; i < TextFilterTables[0].Datas.Count; i++)
            {
                string[] temp = new string[Language.Length + 1];
                temp[0] = TextFilterTables[0].Datas[i].Key;
                for (int j = 0; j < Language.Length; j++)
                {
                    string value = TextFilterTables[0].Datas[i].Key;
                    if (j < TextFilterTables.Count && TextFilterTables[j].Datas != null)
                    {
                        if (TextFilterTables[j].Datas.Count > i)
                        {
                            value = TextFilterTables[j].Datas[i].Swap;
                        }
                    }
                    temp[j + 1] = value;
                }
                rows[i + 1] = temp;
            }
            CSV_DataManager.CSVDataSave(rows, CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv");
        }

        public void TextTalbe_CSV_DataExport()
        {
            TextTalbe_CSV_DataExport(Default_CSV_TextTableName);
        }
        /// <summary>
        /// 해당 csv파일에 세팅된 텍스트를 입력한다
        /// </summary>
        /// <param name="fileName"></param>
        public void TextTalbe_CSV_DataExport(string fileName)
        {
            if (TextTables == null)
            {
                TextTables = new List<TempTextTable>();
            }
            if (TextTables.Count == 0)
            {
                TextTables.Add(new TempTextTable());
            }
            if (TextTables[0].Datas == null)
            {
                TextTables[0].Datas = new List<BasicTextSet>();
            }
            string[][] rows = new string[TextTables[0].Datas.Count + 1][];
            rows[0] = TextTableKey;
            // As with filters, rows follow language 0 and other languages match by index; a
            // missing entry writes the code string, and a language with no table at all repeats
            // language 0's text.
            for (int i = 0; i < TextTables[0].Datas.Count; i++)
            {
                string[] temp = new string[Language.Length + 1];
                temp[0] = TextTables[0].Datas[i].Code.ToString();
                for (int j = 0; j < Language.Length; j++)
                {
                    if (j < TextTables.Count)
                    {
                        string value = TextTables[0].Datas[i].Code.ToString();
                        if (TextTables[j].Datas != null)
                        {
                            if (TextTables[j].Datas.Count > i)
                            {
                                value = TextTables[j].Datas[i].Text;
                            }
                        }
                        temp[j + 1] = value;
                    }
                    else
                    {
                        string value = TextTables[0].Datas[i].Code.ToString();
                        if (TextTables[0] != null && TextTables[0].Datas != null && TextTables[0].Datas[i] != null) value = TextTables[0].Datas[i].Text;
                        temp[j + 1] = value;
                    }
                }
                rows[i + 1] = temp;
            }
            CSV_DataManager.CSVDataSave(rows, CSV_DataManager.CSV_DefaultDirectory + "/" + CSV_Directory + "/" + fileName + ".csv");
        }


        public static GlobalTextTable Create(string fileName, GlobalTextTable data)
        {
            return data;
        }

    }
    /// <summary>
    /// Wraps a language's entries in a class because Unity does not serialize a list of lists
    /// directly, so TextTables can be saved in the asset.
    /// </summary>
    [System.Serializable]
    public class TempTextTable
    {
        public List<BasicTextSet> Datas = new List<BasicTextSet>();
    }
}

/*
 * Localised text support. TextManager holds a GlobalTextTable and the selected language index, and
 * turns numeric codes into strings. TextSetElements sits on a Text or TMP_Text object. It
 * registers itself with the manager once, resolves its code (a template code overrides TextCode),
 * and writes the text using the current language's font. FontSet assigns fonts to components that
 * are present. TextFilterTable is a CSV-backed table of key/swap pairs with a lazily built lookup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

namespace GarriVel
{
    [Serializable]
    public class BasicTextSet
    {
        public int Code;
        public string Text;
    }
    [Serializable]
    public class FontSet
    {
        public Font DefaultFont;
        public TMP_FontAsset TMP_FontAsset;

        /// <summary>
        /// Each font is applied only when both the component and that font asset exist. A missing
        /// one is skipped without error.
        /// </summary>
        public void Set(GameObject a)
        {
            if(a.GetComponent<Text>() && DefaultFont)
            {
                a.GetComponent<Text>().font = DefaultFont;
            }
            if(a.GetComponent<TextMeshProUGUI>() && TMP_FontAsset)
            {
                a.GetComponent<TextMeshProUGUI>().font = TMP_FontAsset;
            }
        }
    }
    [Serializable]
    public class TextFilter
    {
        public string Key = "";
        public string Swap = "";
    }

    [Serializable]
    public class TextFilterTable : CSV_DataBasic
    {
       public List<TextFilter> Datas  = new List<TextFilter>();


        /// <summary>
        /// Column headers expected for the filter CSV.
        /// </summary>
        public override string[] CSV_Keys => new string[2]{ "Key", "Text" };
        /// <summary>
        /// Lazy cache of Datas by Key. It is rebuilt when null or empty, so assigning an empty
        /// dictionary through the setter causes a rebuild on the next read.
        /// </summary>
        private Dictionary<string, TextFilter> _PickingTable;
        protected override string _CSV_Save_Directory_Path => "TextFilter";
        protected override string _CSV_File_Name => "TextFilterBasic";

        public Dictionary<string, TextFilter> PickingTable
        {
            get
            {
                if (_PickingTable == null)
                {
                    PickingInitialize();
                }
                else if (_PickingTable.Count == 0)
                {
                    PickingInitialize();
                }
                return _PickingTable;
            }
            set => _PickingTable = value;
        }
        /// <summary>
        /// Later entries with the same Key replace earlier ones. A null Key would make ContainsKey
        /// throw.
        /// </summary>
        void PickingInitialize()
        {
            _PickingTable = new Dictionary<string, TextFilter>();
            for (int a = 0; a < Datas.Count; a++)
            {
                if (!_PickingTable.ContainsKey(Datas[a].Key))
                {
                    _PickingTable.Add(Datas[a].Key, Datas[a]);
                }
                else
                {
                    _PickingTable[Datas[a].Key] = Datas[a];
                }
            }
        }

        public override void CSV_Data_Make(string path)
        {

        }

        public override void SetData(List<Dictionary<string, object>> da)
        {

        }
    }
    public class TextManager : MonoBehaviour
    {
        public static TextManager Get;
        public GlobalTextTable GlobalTextTable;
        /// <summary>
        /// Falls back to FindObjectOfType when the static instance is unset, and stores the result
        /// so later reads reuse it.
        /// </summary>
        GameManagerBasic GameManagerBasic
        {
            get
            {
                if (GameManagerBasic.Get == null)
                {
                    GameManagerBasic.Get = GameObject.FindObjectOfType<GameManagerBasic>();
                }
                return GameManagerBasic.Get;
            }
        }

        /// <summary>
        /// The paths build on each other. For example, a PrefabPath of "Prefabs" gives
        /// "Prefabs/TextData/CSV/CSV_Data.csv".
        /// </summary>
        protected virtual string PreDirectoryPath => GameManagerBasic.PrefabPath + "/TextData";
        protected string CSV_DirectoryPath => PreDirectoryPath + "/CSV";
        protected virtual string CSV_Path => CSV_DirectoryPath + "/CSV_Data.csv";

        public List<TextSetElements> TextSetElements = new List<TextSetElements>();
        /// <summary>
        /// Copies the array into a new list that holds the same element references. A null or empty
        /// array yields an empty list.
        /// </summary>
        public List<BasicTextSet> DataSwap(BasicTextSet[] basicTextSets)
        {
            if(basicTextSets == null)
            {
                return new List<BasicTextSet>();
            }
            if(basicTextSets.Length == 0)
            {
                return new List<BasicTextSet>();
            }
            List<BasicTextSet> basicTextSetsH = new List<BasicTextSet>();

            for (int i = 0; i < basicTextSets.Length; i++)
            {
                basicTextSetsH.Add(basicTextSets[i]);
            }

            return basicTextSetsH;
        }

        /// <summary>
        /// Index used both for GlobalTextTable.Language and for FontSetting.
        /// </summary>
        public int NowSelectLanguage = 0;
        /// <summary>
        /// The edit flag is ignored, and initialization is the same in both modes.
        /// </summary>
        public void E_Initialize(bool edit = false)
        {
            Initialized();
        }
        /// <summary>
        /// Sets the static instance. Awake calls it too, so the last manager to initialize wins.
        /// </summary>
        public virtual void Initialized()
        {
            Get = this;
        }

        public virtual string GetText(int a)
        {
            // An index at or beyond the language count returns the code itself as text, e.g. 1203
            // gives "1203".
            if (NowSelectLanguage >= GlobalTextTable.Language.Length)
            {
                return a.ToString();
            }
            return GlobalTextTable.GetText(a, NowSelectLanguage);
        }

        void Awake()
        {
            Initialized();
        }
    }
    public class TextSetElements : MonoBehaviour
    {
        /// <summary>
        /// Reading this property sets TextManager.Get if it is missing. Initialize reads it first,
        /// so the direct Get uses further down are already set.
        /// </summary>
        TextManager TextManager
        {
            get
            {
                if (TextManager.Get == null)
                {
                    TextManager.Get = GameObject.FindObjectOfType<TextManager>();
                }
                return TextManager.Get;
            }
        }
        /// <summary>
        /// Returns null when there are too few font settings. For example, with 2 entries and
        /// language index 2, no font override happens and the component keeps its current font.
        /// </summary>
        FontSet NowFontSet
        {
            get
            {
                if(TextManager.Get.GlobalTextTable.FontSetting.Count > TextManager.Get.NowSelectLanguage)
                {
                    return TextManager.Get.GlobalTextTable.FontSetting[TextManager.Get.NowSelectLanguage];
                }
                return null;
            }
        }
        public int TextCode;
        public TextTemplateCode MyTextTemplate;
        /// <summary>
        /// A legacy Text is preferred over TMP. With neither component present, the code itself is
        /// returned as a string.
        /// </summary>
        public string MyText
        {
            get
            {
                if (GetComponent<Text>())
                {
                    return GetComponent<Text>().text;
                }else if (GetComponent<TMP_Text>())
                {
                    return GetComponent<TMP_Text>().text;
                }
                else
                {
                   return TextCode.ToString();
                }
            }
            set
            {
                string data = value;
                // Turns every '%' into a comma, so stored text "1%000" is shown as "1,000".
                data = data.Replace('%', ',');
                if (GetComponent<Text>())
                {
                    if (NowFontSet != null && NowFontSet.DefaultFont)
                    {
                        GetComponent<Text>().font = NowFontSet.DefaultFont;
                    }
                    GetComponent<Text>().text = data;
                }

                // Checked separately from Text, so an object carrying both components gets both
                // updated. TMP_Text also matches TextMeshProUGUI.
                if (GetComponent<TMP_Text>())
                {
                    if (NowFontSet != null && NowFontSet.TMP_FontAsset)
                    {
                        GetComponent<TMP_Text>().font = NowFontSet.TMP_FontAsset;
                    }
                    GetComponent<TMP_Text>().text = data;
                }
            }
        }

        /// <summary>
        /// -1 means this element is not yet registered. After registration it holds the element's
        /// index in the manager's list, so later Initialize calls do not add it again.
        /// </summary>
        int ModuleNumber = -1;
        public void Initialize()
        {
            if (ModuleNumber == -1)
            {
                if (TextManager.TextSetElements == null)
                {
                    TextManager.TextSetElements = new List<TextSetElements>();
                }
                ModuleNumber = TextManager.TextSetElements.Count;
                TextManager.TextSetElements.Add(this);
            }

            // A non-zero template replaces TextCode. For example, a template value of 1203 sets
            // TextCode to 1203 before the lookup.
            if((int)MyTextTemplate != 0)
            {
                TextCode = (int)MyTextTemplate;
            }
            // A code of 0 means no lookup, and the authored text stays as it is.
            if(TextCode != 0)
            {
                MyText = TextManager.Get.GetText(TextCode);
            }
        }

        // Start is called before the first frame update
        void Start()
        {
            // Initialize can be called again later, for example after NowSelectLanguage changes,
            // to refresh the text and font.
            Initialize();
        }
    }
}

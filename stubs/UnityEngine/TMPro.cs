/*
 * Stand-in for Unity's TextMesh Pro: texts and font assets, the dropdown's value, the input field
 * with its validator.
 */
using UnityEngine;

namespace TMPro
{
    public class TMP_FontAsset : ScriptableObject { }

    public class TMP_Text : UnityEngine.UI.Graphic
    {
        public string text = "";
        public TMP_FontAsset font;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        public int value;
    }

    public abstract class TMP_InputValidator : ScriptableObject
    {
        public abstract char Validate(ref string text, ref int pos, char ch);
    }

    public class TMP_InputField : Behaviour
    {
        public string text = "";
        public int caretPosition;
        public TMP_InputValidator inputValidator;
    }
}

/*
 * Accepts a typed character only if it is a digit, appending it to the end of the text and
 * advancing the caret by one.
 */
using UnityEngine;

namespace TMPro
{
  [System.Serializable]
  public class TMP_DigitValidator : TMP_InputValidator
  {
    // Custom text input validation function for allowing only numbers
    public override char Validate(ref string text, ref int pos, char ch)
    {
      if (ch >= '0' && ch <= '9')
      {
        text += ch;
        pos += 1;
        return ch;
      }

      return (char)0;
    }

  }
}

/*
 * Formats digits typed into a text field as a phone number of the form (555) 123-4567, and rejects
 * every other character.
 */
using UnityEngine;

namespace TMPro
{
  [System.Serializable]
  public class TMP_PhoneNumberValidator : TMP_InputValidator
  {
    // Custom text input validation function for validating phone numbers.
    public override char Validate(ref string text, ref int pos, char ch)
    {

      // Check for a valid Digit.  If found, insert it in it's proper place.
      Debug.Log("Trying to validate...");
      if (ch >= '0' && ch <= '9')
      {
        int length = text.Length;
        // Only the pass where i equals the current length appends anything, but every pass
        // overwrites pos. The caret therefore ends where the case for the current length puts it.
        for (int i = 0; i < length + 1; ++i)
        {
          // Typing 5551234567 into an empty field gives (5, then (55, then (555) with a trailing
          // space, then (555) 123-, and finally (555) 123-4567. Each time the caret sits after the
          // last character.
          switch (i)
          {
            case 0:
              if (i == length)
                text = "(" + ch;
              pos = 2;
              break;
            case 1:
              if (i == length)
                text += ch;
              pos = 2;
              break;
            case 2:
              if (i == length)
                text += ch;
              pos = 3;
              break;
            case 3:
              if (i == length)
                text += ch + ") ";
              pos = 6;
              break;
            // Cases 4, 5 and 9 add the missing separator when the text ends just before it, for
            // example after a deletion: (555 plus 1 becomes (555) 1.
            case 4:
              if (i == length)
                text += ") " + ch;
              pos = 7;
              break;
            case 5:
              if (i == length)
                text += " " + ch;
              pos = 7;
              break;
            case 6:
              if (i == length)
                text += ch;
              pos = 7;
              break;
            case 7:
              if (i == length)
                text += ch;
              pos = 8;
              break;
            case 8:
              if (i == length)
                text += ch + "-";
              pos = 10;
              break;
            case 9:
              if (i == length)
                text += "-" + ch;
              pos = 11;
              break;
            case 10:
              if (i == length)
                text += ch;
              pos = 11;
              break;
            case 11:
              if (i == length)
                text += ch;
              pos = 12;
              break;
            case 12:
              if (i == length)
                text += ch;
              pos = 13;
              break;
            case 13:
              if (i == length)
                text += ch;
              pos = 14;
              break;
            // Beyond 14 characters nothing is appended, yet the digit is still returned and the
            // caret stays at 14.
            default:
              continue;
          } // end of switch(i)
        } // end for(i) loop
        // Increase the caret position to the character after our single insertion.
        return ch;
      }
      return (char)0;
    }
  }
}

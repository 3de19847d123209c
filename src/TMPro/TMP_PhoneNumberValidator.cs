/*
 * Validates TextMeshPro input one character at a time. It accepts only digits and appends each to
 * build a "(###) ###-####" mask, inserting the parentheses, space and dash around them.
 */
using UnityEngine;

namespace TMPro
{
    [System.Serializable]
    public class TMP_PhoneNumberValidator : TMP_InputValidator
    {
        // Custom text input validation function to only allow (###) ###-#### format.
        public override char Validate(ref string text, ref int pos, char ch)
        {
            Debug.Log("Trying to validate...");

            // A returned char 0 rejects the keystroke.
            if (ch < '0' || ch > '9') return (char)0;

            int length = text.Length;

            // The loop visits cases 0 through length, but only the case equal to the current
            // length appends. Earlier cases just overwrite pos, so the final caret comes from that
            // last case. Example: "(12" has length 3, so case 3 appends "3) " to give "(123) "
            // with pos 6.
            for (int i = 0; i < length + 1; i++)
            {
                switch (i)
                {
                    case 0:
                        if (i == length) text = "(" + ch;
                        pos = 2;
                        break;
                    case 1:
                        if (i == length) text += ch;
                        pos = 2;
                        break;
                    case 2:
                        if (i == length) text += ch;
                        pos = 3;
                        break;
                    case 3:
                        if (i == length) text += ch + ") ";
                        pos = 6;
                        break;
                    // Covers text typed without the closing part, e.g. "(123" of length 4 becomes
                    // "(123) 4".
                    case 4:
                        if (i == length) text += ") " + ch;
                        pos = 7;
                        break;
                    case 5:
                        if (i == length) text += " " + ch;
                        pos = 7;
                        break;
                    case 6:
                        if (i == length) text += ch;
                        pos = 7;
                        break;
                    case 7:
                        if (i == length) text += ch;
                        pos = 8;
                        break;
                    case 8:
                        if (i == length) text += ch + "-";
                        pos = 10;
                        break;
                    // Inserts the missing dash, e.g. "(123) 456" of length 9 becomes "(123)
                    // 456-7".
                    case 9:
                        if (i == length) text += "-" + ch;
                        pos = 11;
                        break;
                    case 10:
                        if (i == length) text += ch;
                        pos = 11;
                        break;
                    case 11:
                        if (i == length) text += ch;
                        pos = 12;
                        break;
                    case 12:
                        if (i == length) text += ch;
                        pos = 13;
                        break;
                    // The last digit; at length 14 or more no case matches and the text stays
                    // unchanged.
                    case 13:
                        if (i == length) text += ch;
                        pos = 14;
                        break;
                }
            }

            return ch;
        }
    }
}

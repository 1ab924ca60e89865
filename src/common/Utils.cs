/*
 * Text helpers that strip Vietnamese diacritics and filter strings down to ASCII letters, digits,
 * hyphens and underscores.
 */
using System.Globalization;
using System.Text;

namespace GALREVAN.Framework.Common;

public static class Utils
{
    public static string RemoveVietnameseSign(string text)
    {
        var letters = text.Normalize(NormalizationForm.FormD).Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark);
        // FormD splits accented letters into base plus marks, which are filtered out. đ has no
        // decomposition, so it is replaced by hand.
        return new string(letters.ToArray()).Replace('đ', 'd').Replace('Đ', 'D').Normalize(NormalizationForm.FormC);
    }

    public static string RemoveSpecialCharacters(string text)
    {
        // Every non-ASCII character is dropped, including spaces.
        return new string(text.Where(c => char.IsAsciiLetterOrDigit(c) || c == '-' || c == '_').ToArray());
    }
}

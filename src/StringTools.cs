/*
 * String helpers: TrimAfter keeps at most the first length characters.
 */
namespace eTools
{
    public static class StringTools
    {
        public static string TrimAfter(this string text, int length)
        {
            return text != null && text.Length > length ? text.Substring(0, length) : text;
        }
    }
}

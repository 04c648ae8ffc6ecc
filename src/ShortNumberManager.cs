/*
 * Writes large numbers short: 1234 as "1.2K", 5600000 as "5.6M".
 */
using System.Globalization;

/// <summary>
/// Shortens counts to at most one decimal plus K or M.
/// </summary>
public static class ShortNumberManager
{
    public static string GetShortNumberString(int number)
    {
        // Format "0.#" keeps one decimal and drops a zero one, so 2000000 gives "2M".
        if (number >= 1000000)
            return (number / 1000000f).ToString("0.#", CultureInfo.InvariantCulture) + "M";
        if (number >= 1000)
            return (number / 1000f).ToString("0.#", CultureInfo.InvariantCulture) + "K";
        return number.ToString(CultureInfo.InvariantCulture);
    }
}

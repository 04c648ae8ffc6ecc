/*
 * The preferences context: whether the review prompt after the credits is done, read from its
 * PlayerPrefs key when the context is first asked for.
 */
using UnityEngine;

public class PlayerPrefController
{
    public const string PrefReviewCompleteKey = "ReviewComplete";
    public const string PrefReviewComplete_True = "True";

    private static PlayerPrefController _context;

    public ContextValue<bool> ReviewComplete = new ContextValue<bool>(PlayerPrefs.GetString(PrefReviewCompleteKey, "") == PrefReviewComplete_True);

    public static PlayerPrefController Context()
    {
        return _context ?? (_context = new PlayerPrefController());
    }
}

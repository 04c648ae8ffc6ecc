/*
 * The save context: flags of the save file kept in PlayerPrefs. WriteSaveFiles writes them to
 * disk; the write is synchronous, so WaitForChecksumThenContinue finds it already done.
 */
using UnityEngine;

public class SaveLoadController
{
    private static SaveLoadController _context;

    public static SaveLoadController Context()
    {
        return _context ?? (_context = new SaveLoadController());
    }

    public ContextValue<bool> GetBool(string key, bool defaultValue)
    {
        return new ContextValue<bool>(PlayerPrefs.GetInt("save." + key, defaultValue ? 1 : 0) != 0);
    }

    public void WriteSaveFiles()
    {
        PlayerPrefs.Save();
    }

    public void WaitForChecksumThenContinue()
    {
    }
}

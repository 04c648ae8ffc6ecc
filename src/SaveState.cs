/*
 * Reads the saved progress for display: the medal sprite for a level's medal level (0 ace, 1 gold,
 * 2 silver, 3 bronze, 4 the sidequest crystal), whether or not cheats unlocked the level.
 */
using UnityEngine;

public static class SaveState
{
    public static Sprite GetMedalSpriteNoCheatCheck(int medalLevel, bool noMedal)
    {
        GameData gameData = Singleton<GameData>.Instance;
        if (noMedal)
            return gameData.medalSprite_None;
        switch (medalLevel)
        {
            case 0: return gameData.medalSprite_Ace;
            case 1: return gameData.medalSprite_Gold;
            case 2: return gameData.medalSprite_Silver;
            case 3: return gameData.medalSprite_Bronze;
            case 4: return gameData.medalSprite_Sidequest;
            default: return gameData.medalSprite_None;
        }
    }
}

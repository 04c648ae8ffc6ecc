/*
 * What the player has done across the game, as the achievements read it: relationship and boss
 * indices, mission ids, completed missions, boss kills, level rush clears, per-actor level results
 * and one-off feats.
 */
using System.Collections.Generic;

public class PlayerBrain
{
    public static PlayerBrain Instance = new PlayerBrain();

    // Actor indices (GameOverseer.GetActor) and boss indices (bossKillState).
    public const int RELATIONSHIP_CHOICE_RED = 0;
    public const int RELATIONSHIP_CHOICE_YELLOW = 1;
    public const int RELATIONSHIP_CHOICE_VIOLET = 2;
    public const int RELATIONSHIP_MIKEY_DANIEL = 3;
    public const int RELATIONSHIP_RAZ_TEENAGER = 4;
    public const int RELATIONSHIP_CHOICE_GREEN = 5;
    public const int RELATIONSHIP_CHOICE_CLOCKTOWER = 6;
    public const int RELATIONSHIP_CHOICE_TEMPLE = 7;

    // Level rush indices (twoPlayers): heaven rush, then hell rush, per character.
    public const int RELATIONSHIP_RED_GREEN = 0;
    public const int RELATIONSHIP_GREEN_RED = 1;
    public const int RELATIONSHIP_RED_EMPTY = 2;
    public const int RELATIONSHIP_EMPTY_RED = 3;
    public const int RELATIONSHIP_VIOLET_EMPTY = 4;
    public const int RELATIONSHIP_EMPTY_VIOLET = 5;
    public const int RELATIONSHIP_YELLOW_EMPTY = 6;
    public const int RELATIONSHIP_EMPTY_YELLOW = 7;
    public const int RELATIONSHIP_MIKEY_EMPTY = 8;
    public const int RELATIONSHIP_EMPTY_MIKEY = 9;

    public const string BEGINNING_CLOCKWORK_SQUARE1 = "BEGINNING_CLOCKWORK_SQUARE1";
    public const string BEGINNING_CLOCKWORK_SQUARE2 = "BEGINNING_CLOCKWORK_SQUARE2";
    public const string CLOCKWORK_SQUARE1 = "CLOCKWORK_SQUARE1";
    public const string CLOCKWORK_SQUARE2 = "CLOCKWORK_SQUARE2";
    public const string CLOCKWORK_SQUARE3 = "CLOCKWORK_SQUARE3";
    public const string INDUSTRIAL_PARK1 = "INDUSTRIAL_PARK1";
    public const string INDUSTRIAL_PARK2 = "INDUSTRIAL_PARK2";
    public const string RUINS_PARK1 = "RUINS_PARK1";
    public const string RUINS_PARK2 = "RUINS_PARK2";
    public const string NEW_BIG_HEART1 = "NEW_BIG_HEART1";
    public const string NEW_BIG_HEART2 = "NEW_BIG_HEART2";

    public static List<string> completedMissions = new List<string>();
    public static int[] bossKillState = { -1, -1, -1, -1, -1, -1, -1, -1 };
    public static bool[] twoPlayers = new bool[10];
    public static ActorProgress[] actorData;

    public static bool achieveTripwire;
    public static bool gotCoin;
    public static bool offMapBomb;
    public static bool killedMimicBookOfLife;
    public static bool killedMimicAchievement;
    public static bool gotStickyGift;
    public static bool gotParty;
    public static bool parryAchievement;
    public static bool hasBoughtFromVm;
    public static int vmBuyCount;
    public static bool hasBulletDeath;
    public static bool idiotIslandVisited;

    public List<int> unlockedWeapons = new List<int>();

    public bool WeaponUnlocked(int weapon)
    {
        return unlockedWeapons.Contains(weapon);
    }

    /* One actor's level results: rank per level (7 is the ace medal), cards drawn and best weapon count. */
    public class ActorProgress
    {
        public int[] actorLevels = new int[0];
        public int[] drawCountForLevel = new int[0];
        public int[] weaponBestCount = new int[0];
        public int sidequestsCompleted;

        public int GetLevelRank(int level) { return actorLevels[level]; }

        public int GetWeaponBestCount(int level) { return weaponBestCount[level]; }

        public int GetNumSidequestsCompleted() { return sidequestsCompleted; }
    }
}

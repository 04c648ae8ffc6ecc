using System;

[Serializable]
public class LevelStats
{
	public long _timeBestMicroseconds;

	public long _timeLastMicroseconds;

	[NonSerialized]
	public bool _newBest = false;

	public int _insightXp;

	public int _insightXpLastValue;

	public int _medalAchieved;

	public bool _collectibleFound;

	public bool _completedConversationBefore;

	public bool _completedConversationAfter;

	public bool _forceUnlocked;

	public LevelPlaythrough _lastPlaythrough;

	// The level's insight games and personal ghost switches (InsightInfo), kept with the save.
	public bool _insightEnabled = true;

	public bool _personalGhostEnabled = true;

	public static int TRYS_PERLEVEL;

	public static int MAX_INSIGHT_LEVEL;

	// Collectibles and run details by slot: 2 candy bag, 3 control, 4 glitch, 5 deaths, 6 visitors,
	// 7 distraction (-1 for none).
	public int[] extra = new int[] { 0, 0, 0, 0, 0, 0, 0, -1 };

	// 0 best time, 1 medal.
	public int[] medals = new int[2];
}

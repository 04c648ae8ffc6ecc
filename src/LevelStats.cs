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

	public static int TRYS_PERLEVEL;

	public static int MAX_INSIGHT_LEVEL;
}

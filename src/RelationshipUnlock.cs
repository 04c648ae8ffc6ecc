/*
 * What one relationship level unlocks: its rewards.
 */
[System.Serializable]
public class RelationshipUnlock
{
	public RelationshipReward[] relationshipRewards;
}

/*
 * What starts a mission: the save key recorded once its trigger has played.
 */
[System.Serializable]
public class MissionTriggerData
{
    public string saveKey;
}

/*
 * One named integer stat kept for achievements (collectibles, memories, medals, vending machine uses).
 */
public class CharacterStat
{
    public string id;
    public int value;

    public CharacterStat(string newID, int newValue)
    {
        id = newID;
        value = newValue;
    }

    public void IncrementCollectible() { value++; }

    public int GetRawValue() { return value; }

    public int GetIntegerValue() { return value; }

    public void Set(int newValue) { value = newValue; }
}

/*
 * Bribevio, who trades lore for lore money: his balance is the lore money the player holds.
 */
public class BribevioActionHandler
{
    public static BribevioActionHandler Instance { get; } = new BribevioActionHandler();

    public int GetBalance() => GameDataManager.saveData != null ? GameDataManager.saveData._moneyLore : 0;
}

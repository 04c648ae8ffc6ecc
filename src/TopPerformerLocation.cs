/*
 * The top performer's spot in the hub, where tickets are traded.
 */
using UnityEngine;

public class TopPerformerLocation : MonoBehaviour
{
    public static TopPerformerLocation instance;

    public void Awake() { instance = this; }

    public void ModifyTickets(int delta)
    {
        if (GameDataManager.saveData != null) GameDataManager.saveData._topPerformerTickets += delta;
    }
}

using UnityEngine;

public class PlayerCard
{
    public PlayerCardData data;
    public int currentAmmo;

    public int rank;
    public float overheatAmount;

    public bool _isInitialized;
}

/*
 * The finale's level list: the top performer levels and the big finale that the red heaven rush plays.
 */
using UnityEngine;

public class TheBigFinale : MonoBehaviour
{
    public static TheBigFinale instance;

    public LevelData[] topPerformerAndBig;

    private void Awake()
    {
        instance = this;
    }
}

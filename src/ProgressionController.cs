/*
 * The player's rank progression: topLevel is the highest rank reached, and OnFinalEnding records
 * that the final ending has been seen.
 */
using UnityEngine;

public class ProgressionController : MonoBehaviour
{
    public static ProgressionController Instance;

    public int topLevel;

    private void Awake()
    {
        Instance = this;
    }

    public void OnFinalEnding()
    {
        PlayerProgressController.Context().SetInt("finalEnding", 1);
    }
}

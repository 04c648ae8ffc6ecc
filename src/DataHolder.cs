/*
 * Keeps gameData and dialogueData alive across scene loads by marking the holder's object
 * DontDestroyOnLoad.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class DataHolder : MonoBehaviour
{
    public GameData gameData;
    public DialogueData dialogueData;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Awake()
    {
        DontDestroyOnLoad(this);
    }
}

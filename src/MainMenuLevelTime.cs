/*
 * Start runs a coroutine that yields one frame at a time for as long as
 * StartMenuPZSwitcher.IsUpdatingTimes stays true, then ends.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using eToile;
using System.Runtime.CompilerServices;

public class MainMenuLevelTime : MonoBehaviour
{
    public string levelID;
    public Text _text;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        StartCoroutine(Setup());
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public IEnumerator Setup()
    {     
        while(StartMenuPZSwitcher.IsUpdatingTimes == true)
        {          
            yield return null;
        }
    }
}

/*
 * The in-game debug console overlay; shown or hidden as a whole.
 */
using UnityEngine;

public class GameConsole : MonoBehaviour
{
    public bool visible;

    public void SetVisible(bool show) => visible = show;
}

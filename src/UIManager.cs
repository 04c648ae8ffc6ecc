/*
 * The in-game UI root: holds the canvases that world UI (progress bars, prompts) is found under.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager Instance;
    public Canvas _topCanvas;

    public void Awake()
    {
        Instance = this;
    }

    public Canvas GetTopCanvas()
    {
        if (_topCanvas == null)
        {
            _topCanvas = GetComponentInChildren<Canvas>();
        }
        return _topCanvas;
    }
}

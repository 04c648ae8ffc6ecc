/*
 * The extraction prompt: whether the player may press to extract.
 */
using UnityEngine;

public class ExtractionUI : MonoBehaviour
{
    public static ExtractionUI _instance;
    public bool extractInputEnabled;

    /// <summary>
    /// The first read creates a GameObject carrying this component when none is stored, or the
    /// stored one was destroyed; later reads reuse it.
    /// </summary>
    public static ExtractionUI instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("ExtractionUI").AddComponent<ExtractionUI>();
            }
            return _instance;
        }
    }

    public void ToggleExtractInput(bool enabled)
    {
        // This only records the flag.
        extractInputEnabled = enabled;
    }
}

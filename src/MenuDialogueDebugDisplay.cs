using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays debug text for the dialogue box.
/// </summary>
public class MenuDialogueDebugDisplay : MonoBehaviour
{
    /// <summary>
    /// The GameObject to toggle visiblity of.
    /// </summary>
    public GameObject holder;
    /// <summary>
    /// The TMP_Text that displays the debug text.
    /// </summary>
    public TMPro.TextMeshProUGUI displayText;

    /// <summary>
    /// Note: can also be changed within Unity.
    /// </summary>
    public bool _showDebugDisplay = false;

    /// <summary>
    /// Apply the initial visibility.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by Unity.")]
    public void Awake()
    {
        ShowDebugDisplay(_showDebugDisplay);
    }

    /// <summary>
    /// Toggle visibility.
    /// </summary>
    /// <param name="show"></param>
    public void ShowDebugDisplay(bool show)
    {
        holder.SetActive(show);
    }

    /// <summary>
    /// Set the text to be displayed.
    /// </summary>
    /// <param name="text"></param>
    public void SetDebugDisplayText(string text)
    {
        displayText.text = text;
    }
}

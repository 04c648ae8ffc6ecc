/*
 * Wraps a UI button that has a localised title. A press plays the click sound event first and then
 * raises OnButtonClicked.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class ButtonUIPrefab : MonoBehaviour
{
    [SerializeField] public Button _button = default;
    [SerializeField] public TorvaBexLocalizedText _titleText = default;

    /// <summary>
    /// Starts as an empty delegate, so Invoke with no subscribers does nothing.
    /// </summary>
    public Action OnButtonClicked = delegate { };

    public Selectable SelectableItem => _button;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        // The listener is attached in Start, so clicks are handled only once Start has run.
        _button.onClick.AddListener(OnButtonPressed);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnButtonPressed()
    {
        AkUnitySoundEngine.PostEvent("UI_Play_Button_Click", gameObject);
        OnButtonClicked.Invoke();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetLocalisationKey(string key)
    {
        _titleText.SetKey(key);
    }
}

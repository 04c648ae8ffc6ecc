using UnityEngine;

/// <summary>
/// MonoBehaviour added to CharacterPage for instantiating a dialogue VFX panel by DialogueEffectData ID.
/// </summary>
public class MenuDialogueEffects : MonoBehaviour
{
    /// <summary>
    /// The effect Prefab for dialogue effects, and the Panel they are added to.
    /// </summary>
    public GameObject effectsPanel;
    /// <summary>
    /// The camera that the dialogue effect GUI runs under.
    /// </summary>
    public GameObject effectsCamera;
    
    /// <summary>
    /// Where to spawn the dialogue effect.
    /// </summary>
    public Transform effectsHolderTransform;

    /// <summary>
    /// The last instantiated DialogueEffectData panel.
    /// </summary>
    public GameObject _activeEffect = null;

    /// <summary>
    /// The panel instantiated from effectsPanel in Start.
    /// </summary>
    private GameObject _spawnedPanel = null;

    /// <summary>
    /// Prepare some references.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("CodeQuality", "IDE0051:Remove unused private members", Justification = "Called by Unity.")]
    public void Start()
    {
        effectsCamera.SetActive(false);

        GameObject effect = Instantiate(effectsPanel, effectsHolderTransform);
        effect.transform.localScale = new Vector3(1f, 1f, 1f);
        _spawnedPanel = effect;
        return;
    }

    /// <summary>
    /// Instantiate and display the panel for a given DialogueEffectData seen in a memory fragment.
    /// </summary>
    /// <param name="effectData"></param>
    public void ShowEffect(DialogueEffectData effectData)
    {
        ClearActiveEffect();
        
        _activeEffect = Instantiate(effectData.effectObject, effectsHolderTransform);
        _activeEffect.transform.localPosition = new Vector3(0f, 0f, 0f);
        _activeEffect.transform.localScale = new Vector3(1f, 1f, 1f);

        return;
    }

    /// <summary>
    /// Destroy the last instantiated dialogue effect panel.
    /// </summary>
    public void HideEffect()
    {
        ClearActiveEffect();

        if (_spawnedPanel != null)
            _spawnedPanel.SetActive(false);

        return;
    }

    /// <summary>
    /// Destroy the last instantiated dialogue effect panel.
    /// </summary>
    public void ClearActiveEffect()
    {
        if (_activeEffect != null)
            Destroy(_activeEffect);
    }
}

using UnityEngine;
using TMPro;
using System.Runtime.CompilerServices;

public class CreditsItem : MonoBehaviour {

    public TextMeshProUGUI tmp;

    public enum CreditsItemType {
        Role,
        Name,
        Spacer
    }
    public CreditsItemType itemType;

    public enum CreditsItemPlatform
    {
        All,
        SteamOnly,
        SwitchOnly
    }
    public CreditsItemPlatform itemPlatform;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start() {

        #if UNITY_SWITCH && !UNITY_EDITOR
            
            if (itemPlatform == CreditsItemPlatform.SteamOnly) {
                gameObject.SetActive(false);
            }

        #else

            if (itemPlatform == CreditsItemPlatform.SwitchOnly) {
                gameObject.SetActive(false);
            }

        #endif

    }

}

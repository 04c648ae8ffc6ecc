using UnityEngine;
using TMPro;

/// <summary>
/// Displays the currently visible relationship reward archive sections for this character, along with the new/total content counts.
/// </summary>
public class MenuCharacterRelationshipRewardArchive : MonoBehaviour
{
    /// <summary>
    /// The text that displays how many total archives exist for the character.
    /// </summary>
    public TMPro.TextMeshProUGUI countText;
    /// <summary>
    /// The text that displays how many new archives exist for the character.
    /// </summary>
    public TMPro.TextMeshProUGUI unreadCountText;
    
    /// <summary>
    /// The Animator on this GameObject.
    /// </summary>
    public Animator animator;
    /// <summary>
    /// The animation ID for the bool to make this visible.
    /// </summary>
    public const string ANIM_ID_VISIBLE = "VISIBLE";

    /// <summary>
    /// The MenuButtonLockable that opens the Sidequest archive panel.
    /// </summary>
    public MenuButtonLockable buttonSidequest;
    public AxKLocalizedText buttonSidequest_Localized;
    /// <summary>
    /// The MenuButtonLockable that opens the Conversation archive panel.
    /// </summary>
    public MenuButtonLockable buttonConversation;
    public AxKLocalizedText buttonConversation_Localized;
    /// <summary>
    /// The MenuButtonLockable that opens the Memory archive panel.
    /// </summary>
    public MenuButtonLockable buttonMemory;
    public AxKLocalizedText buttonMemory_Localized;

    /// <summary>
    /// Used to fade this in and out.
    /// </summary>
    public CanvasGroup canvasGroup;

    public bool _hasSidequests;
    public bool _hasConversations;
    public bool _hasMemories;
    public bool _hideSidequests;
    public bool _hideConversations;
    public bool _hideMemories;
    
    /// <summary>
    /// Set various parameters of the current character count and which archives have content.
    /// </summary>
    /// <param name="countMax"></param>
    /// <param name="countCurrent"></param>
    /// <param name="unreadCount"></param>
    /// <param name="hasSidequests"></param>
    /// <param name="hasConversations"></param>
    /// <param name="hasMemories"></param>
    /// <param name="hideSidequests"></param>
    /// <param name="hideConversations"></param>
    /// <param name="hideMemories"></param>
    public void SetCount(
        int countMax,
        int countCurrent,
        int unreadCount,
        bool hasSidequests,
        bool hasConversations,
        bool hasMemories,
        bool hideSidequests,
        bool hideConversations,
        bool hideMemories)
    {
        countText.text = $"{countCurrent}/{countMax}";
        unreadCountText.text = unreadCount.ToString();

        _hasSidequests = hasSidequests;
        _hasConversations = hasConversations;
        _hasMemories = hasMemories;

        _hideSidequests = hideSidequests | true;
        _hideConversations = hideConversations | true;
        _hideMemories = hideMemories | true;
        
        buttonSidequest.gameObject.SetActive(_hasSidequests == true && _hideSidequests == false);
        buttonConversation.gameObject.SetActive(_hasConversations == true && _hideConversations == false);
        buttonMemory.gameObject.SetActive(_hasMemories == true && _hideMemories == false);
    }

    /// <summary>
    /// Set whether this is visible, possibly animated over time.
    /// </summary>
    /// <param name="visible"></param>
    /// <param name="animate"></param>
    public void SetVisible(bool visible, bool animate)
    {
        gameObject.SetActive(visible);
    }

    /// <summary>
    /// Show the archive panel for the given relationship level: it opens once a level is reached.
    /// </summary>
    /// <param name="level"></param>
    public void SetRewardPanel(int level)
    {
        SetVisible(level > 0, true);
        animator.SetBool(ANIM_ID_VISIBLE, level > 0);
    }
}

/*
 * Sets the shared back button's controller navigation when a leaderboard tab is clicked. From the
 * global tab, right leads to the friends tab; from the friends tab, left leads to the global tab.
 * Up leads to the friends button only when the player's friends list is not empty; every other
 * direction is cleared.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardButtonNavHelper : MonoBehaviour
{
    [SerializeField] public Button _button;
    [SerializeField] public Button _globalButton;
    [SerializeField] public Button _friendsButton;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Start()
    {
        _globalButton.onClick.AddListener(OnGlobalButtonClicked);
        _friendsButton.onClick.AddListener(OnFriendsButtonClicked);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnGlobalButtonClicked()
    {
        var upSelectable = GameManager.Instance.playerFriendsList.Count > 0 ? _friendsButton : null;
        BackButtonAccessor.Instance.SetManualNavigation(upSelectable, null, null, _friendsButton);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFriendsButtonClicked()
    {
        var upSelectable = GameManager.Instance.playerFriendsList.Count > 0 ? _friendsButton : null;
        BackButtonAccessor.Instance.SetManualNavigation(upSelectable, null, _globalButton, null);
    }
}

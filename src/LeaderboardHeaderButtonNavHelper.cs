/*
 * Sets the shared back button's navigation for a leaderboard header. Clicking the global tab
 * points right to the friends tab, and clicking the friends tab points left to the global tab.
 * Every other direction is cleared.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

public class LeaderboardHeaderButtonNavHelper : MonoBehaviour
{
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
        BackButtonAccessor.Instance.SetManualNavigation(null, null, null, _friendsButton);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void OnFriendsButtonClicked()
    {
        BackButtonAccessor.Instance.SetManualNavigation(null, null, _globalButton, null);
    }
}

// Stand-in for Steamworks.NET SteamUser, SteamFriends, SteamUtils and SteamApps: one offline local user (its friends and
// the other users' names are those SteamCommunity holds), no overlay and no avatars. Ownership and DLC queries always answer "not owned".
using System.Collections.Generic;

namespace Steamworks
{
    public static class SteamUser
    {
        private static readonly CSteamID s_Local = new CSteamID(76561197960265729UL);

        public static CSteamID GetSteamID() => s_Local;

        public static bool BLoggedOn() => true;
    }

    public static class SteamFriends
    {
        private static readonly Dictionary<string, string> s_RichPresence = new Dictionary<string, string>();

        /// <summary>
        /// A fixed name here, while Steam returns the signed-in user's own persona name.
        /// </summary>
        public static string GetPersonaName() => "Player";

        public static string GetFriendPersonaName(CSteamID steamIDFriend) =>
            steamIDFriend == SteamUser.GetSteamID() ? GetPersonaName() : SteamCommunity.s_Names.TryGetValue(steamIDFriend, out var name) ? name : "";

        /// <summary>
        /// The flags are ignored and every friend SteamCommunity holds is counted, while Steam
        /// counts only friends matching the flags.
        /// </summary>
        public static int GetFriendCount(EFriendFlags iFriendFlags) => SteamCommunity.s_Friends.Count;

        public static int GetLargeFriendAvatar(CSteamID steamIDFriend) => 0;

        public static int GetMediumFriendAvatar(CSteamID steamIDFriend) => 0;

        public static void ActivateGameOverlay(string pchDialog)
        {
        }

        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
        }

        public static bool SetRichPresence(string pchKey, string pchValue)
        {
            if (string.IsNullOrEmpty(pchValue))
            {
                s_RichPresence.Remove(pchKey);
            }
            else
            {
                s_RichPresence[pchKey] = pchValue;
            }
            return true;
        }

        public static string GetFriendRichPresence(CSteamID steamIDFriend, string pchKey) =>
            steamIDFriend == SteamUser.GetSteamID() && s_RichPresence.TryGetValue(pchKey, out var value) ? value : "";
    }

    public static class SteamUtils
    {
        /// <summary>
        /// Always 0 here, while Steam returns the running game's own app id.
        /// </summary>
        public static AppId_t GetAppID() => new AppId_t(0);

        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            pnWidth = 0;
            pnHeight = 0;
            return false;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize) => false;

        public static bool IsOverlayEnabled() => false;

        public static string GetSteamUILanguage() => "english";

        public static bool IsSteamRunningOnSteamDeck() => false;

        public static bool IsSteamInBigPictureMode() => false;
    }

    // Purchase checks: nothing is owned or installed through this stand-in.
    public static class SteamApps
    {
        public static bool BIsSubscribed() => false;

        public static bool BIsSubscribedApp(AppId_t appID) => false;

        public static bool BIsDlcInstalled(AppId_t appID) => false;

        public static bool BIsAppInstalled(AppId_t appID) => false;

        public static int GetDLCCount() => 0;

        public static string GetCurrentGameLanguage() => "english";

        public static int GetAppBuildId() => 0;
    }
}

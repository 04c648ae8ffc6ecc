// The ghost parts of each level's scene, as its scene file would hold them: the GhostRecorder on the
// level's player (its MechController when the scene holds one, else its player start), and the
// level's GhostPlaybackLord with the personal ghost's GhostPlayback, its GhostActor and bullet clone.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    static void BuildGhosts()
    {
        SceneManager.sceneLoaded -= AddLevelGhostParts;
        SceneManager.sceneLoaded += AddLevelGhostParts;
    }

    static void AddLevelGhostParts(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        if (!GameData.AllLevels().Any(l => l != null && l.levelScene != null && l.levelScene.SceneName == scene.name)) return;
        GameObject[] roots = scene.GetRootGameObjects();
        if (roots.Length == 0) return;
        MechController mech = roots.Select(r => r.GetComponentInChildren<MechController>(true)).FirstOrDefault(m => m != null);
        GameObject player = mech != null ? mech.gameObject : roots.FirstOrDefault(r => r.name == "PlayerStart");
        if (player == null) return;
        Transform level = (roots.FirstOrDefault(r => r.GetComponent<Scene>() != null) ?? roots[0]).transform;
        EngineLoop.Build(() =>
        {
            new GameObject("GhostPlaybackLord").AddComponent<GhostPlaybackLord>().transform.SetParent(level, false);
            GhostPlayback playback = new GameObject("PersonalGhost").AddComponent<GhostPlayback>();
            playback.transform.SetParent(level, false);
            playback.ghostType = GhostUtils.GhostType.PersonalGhost;
            playback.m_ghostActor = Child<GhostActor>(playback.transform, "GhostActor");
            playback.m_cloneBullet = Child<GhostBullet>(playback.transform, "GhostBullet");
            playback.m_cloneBullet.gameObject.SetActive(false);
            if (player.GetComponent<GhostRecorder>() == null) player.AddComponent<GhostRecorder>();
        });
    }
}

// The breakables' part of each level scene, added when the level's scene loads: the ParticleManager the
// break effects play through and a crate (a Breakable of the breakables' 40 health, holding a health card)
// on the player's line of fire, 5 ahead of the player start.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    static void BuildBreakables()
    {
        SceneManager.sceneLoaded -= AddLevelBreakables;
        SceneManager.sceneLoaded += AddLevelBreakables;
    }

    static void AddLevelBreakables(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        if (!GameData.AllLevels().Any(l => l != null && l.levelScene != null && l.levelScene.SceneName == scene.name)) return;
        if (GameData.AllLevels().Any(l => l.isBossFight && l.levelScene.SceneName == scene.name)) return; // the boss arena holds no crate
        GameObject[] roots = scene.GetRootGameObjects();
        if (roots.Length == 0 || roots.Any(r => r.GetComponentInChildren<Breakable>(true) != null)) return;
        GameObject start = roots.FirstOrDefault(r => r.name == "PlayerStart");
        // The parts sit under the level's root, so they go with the level's scene when it unloads.
        Transform level = (roots.FirstOrDefault(r => r.GetComponent<Scene>() != null) ?? roots[0]).transform;
        EngineLoop.Build(() =>
        {
            if (ParticleManager.Instance == null)
                new GameObject("ParticleManager").AddComponent<ParticleManager>().transform.SetParent(level, true);
            var crate = new GameObject("Crate").AddComponent<Breakable>();
            crate.transform.SetParent(level, true);
            crate.gameObject.layer = FragileEnvironmentLayer;
            crate.transform.position = (start != null ? start.transform.position : Vector3.zero) + new Vector3(0f, 1f, 5f);
            crate._collider = crate.gameObject.AddComponent<BoxCollider>();
            crate.maxHealth = Breakable.BREAKABLE_HEALTH;
            crate.dropsCard = Resources.Load<PlayerCardData>("Cards/CARD_HEALTH");
        });
    }
}

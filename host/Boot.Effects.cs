// The environment and effects parts of the scenes: the boot scene's EnvironmentManager and each level
// scene's environment (its Setup object, which registers with it), and the menu's CRT camera (the main
// camera that holds the CRT effect), whose effect is on during the menu's screens.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Boot
{
    static void BuildEffects(MainMenu menu)
    {
        new GameObject("EnvironmentManager").AddComponent<EnvironmentManager>();
        SceneManager.sceneLoaded -= AddLevelEnvironment;
        SceneManager.sceneLoaded += AddLevelEnvironment;
        GlobalScripts scripts = s_Singletons.OfType<GlobalScripts>().FirstOrDefault();
        CRTEffectController crt = scripts != null ? scripts.mainCamera.GetComponent<CRTEffectController>() : null;
        if (menu == null || crt == null) return;
        menu.CRTCamera = crt.gameObject;
        crt.behaviorType = CRTEffectController.BehaviorType.OnDuringMenu;
    }

    static void AddLevelEnvironment(UnityEngine.SceneManagement.Scene scene, LoadSceneMode mode)
    {
        if (!GameData.AllLevels().Any(l => l != null && l.levelScene != null && l.levelScene.SceneName == scene.name)) return;
        GameObject[] roots = scene.GetRootGameObjects();
        if (roots.Length == 0) return;
        Transform level = (roots.FirstOrDefault(r => r.GetComponent<Scene>() != null) ?? roots[0]).transform;
        EngineLoop.Build(() =>
        {
            Setup environment = new GameObject("Environment").AddComponent<Setup>();
            environment.transform.SetParent(level, false);
            environment.sceneContents = null;
        });
    }
}

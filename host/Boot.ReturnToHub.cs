// What the boot scene holds for the menu's return to the hub (MainMenu.ReturnToHub): the on-screen
// controls (ScreenControlInput) that the return hides, the player's arms-up effect (ReadyPlayerMe), and the
// pause screen's return-to-hub button. That button, like the results' one, calls the menu's part
// (MainMenu.OnPressButtonReturnToHub: the results hidden, the loading screen up, the hub's character reset)
// and the game's (Game.QuitToLastLevelSelected: the menu scene reloaded, which puts the menu on its title
// state and hides the loading screen, the level unloaded, the hub's last state restored).
using UnityEngine;

public static partial class Boot
{
    static void BuildReturnToHub(MainMenu menu)
    {
        ScreenControlInput controls = new GameObject("ScreenControlInput").AddComponent<ScreenControlInput>();
        controls._controls = Child<Transform>(controls.transform, "Controls").gameObject;
        ReadyPlayerMe arms = new GameObject("ReadyPlayerMe").AddComponent<ReadyPlayerMe>();
        arms._armsUpVisualEffect = Child<Transform>(arms.transform, "ArmsUpVisualEffect").gameObject;
        if (menu == null || menu._screenPause == null) return;
        UnityEngine.UI.Button button = Child<UnityEngine.UI.Button>(menu._screenPause.transform, "Return To Hub");
        button.onClick.AddListener(ReturnToHub);
        Child<TMPro.TextMeshProUGUI>(button.transform, "Text").text = "Return To Hub";
        if (menu._screenPause is MenuScreenPause pause) pause._buttonReturnToHub = button.gameObject;
    }

    static void ReturnToHub()
    {
        MainMenu.Instance().OnPressButtonReturnToHub();
        Game.Instance.QuitToLastLevelSelected();
    }
}

// The `screen` command: prints the texts of active UI and text components, in hierarchy order,
// the stand-in for what the player would see.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class ScreenPrinter
{
    public static void Print(TextWriter output)
    {
        output.WriteLine("--- screen ---");
        // Which of the menu's screens is up: the state of its state machine.
        if (MainMenu.Instance() != null) output.WriteLine("[" + MainMenu.Instance().GetCurrentState() + "]");
        for (int i = 0; i < SceneManager.sceneCount; i++)
            foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                PrintTexts(root.transform, output);
        foreach (GameObject root in EngineLoop.DontDestroyOnLoadScene.GetRootGameObjects())
            PrintTexts(root.transform, output);
        output.WriteLine("--------------");
    }

    static void PrintTexts(Transform t, TextWriter output)
    {
        if (!t.gameObject.activeInHierarchy) return;
        foreach (Component c in t.GetComponents<Component>())
        {
            if (c is Behaviour b && !b.enabled) continue;
            string text = c switch
            {
                TMPro.TMP_Text tmp => tmp.text,
                UnityEngine.UI.Text uiText => uiText.text,
                TextMesh mesh => mesh.text,
                _ => null
            };
            if (!string.IsNullOrWhiteSpace(text)) output.WriteLine(text.Trim());
        }
        for (int i = 0; i < t.childCount; i++)
            PrintTexts(t.GetChild(i), output);
    }
}

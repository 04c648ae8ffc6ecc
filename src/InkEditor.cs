/*
 * The ink story loader shared by stage code: ReloadJSON reads the compiled story again.
 */
using UnityEngine;

public static class InkEditor
{
    public class Loader
    {
        public const string STORY_PATH = "Dialogue/story";
        public string json = "";

        public void ReloadJSON()
        {
            var asset = Resources.Load<TextAsset>(STORY_PATH);
            json = asset != null ? asset.text : "";
        }
    }

    public static readonly Loader loader = new Loader();
}

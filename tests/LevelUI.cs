// The level scene's in-game UI root as the scene holds it: UIManager with the WorldProgressBar that
// enemy spawners find under it on waking.
using UnityEngine;

static class LevelUI
{
    public static void Build()
    {
        var ui = new GameObject("UIManager").AddComponent<UIManager>();
        new GameObject("WorldProgressBar").AddComponent<ProgressBar>().transform.SetParent(ui.transform, false);
    }
}

// The hub's location cutscene, as the menu scene holds it beside the hub (Boot.PlayLevel.cs builds that
// scene): tagged `LocationCutscene` for lookup, its data (src/Resources/Cutscenes), its contents (hidden
// until it plays; a sign the `screen` shows) and its director, which the cutscene steps by hand at its own
// frame rate (update mode Manual).
using UnityEngine;
using UnityEngine.Playables;

public static partial class Boot
{
    static void BuildLocationCutscene()
    {
        var go = new GameObject("Cutscene_Bar") { tag = "LocationCutscene" };
        LocationCutscene cutscene = go.AddComponent<LocationCutscene>();
        cutscene.cutsceneData = Resources.Load<LocationCutsceneData>("Cutscenes/CS_BAR");
        cutscene.contents = new GameObject("Contents");
        cutscene.contents.transform.SetParent(go.transform, false);
        Child<TextMesh>(cutscene.contents.transform, "Sign").text = "The band plays.";
        cutscene.director = go.AddComponent<PlayableDirector>();
        cutscene.director.timeUpdateMode = DirectorUpdateMode.Manual;
    }
}

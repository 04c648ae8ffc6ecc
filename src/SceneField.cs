/*
 * Serializable pair of a scene asset reference and its name. The implicit string conversion yields
 * sceneName, so a SceneField can be passed wherever a scene-name string is expected.
 */
using System;
using UnityEngine;

[Serializable]
public class SceneField
{
    [SerializeField]
    public UnityEngine.Object sceneAsset;

    [SerializeField]
    public string sceneName = "";

    public string SceneName
    {
        get { return sceneName; }
    }

    public UnityEngine.Object SceneAsset
    {
        get
        {
            return sceneAsset;
        }

    }

    // makes it work with the existing Unity methods (LoadLevel/LoadScene)
    public static implicit operator string(SceneField sceneField)
    {
        return sceneField.SceneName;
    }

}

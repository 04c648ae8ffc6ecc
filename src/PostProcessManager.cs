/*
 * The menu's post effects: the vignette (with the configured default and wireframe strengths),
 * the depth-of-field blur behind menus, and turning the menu effects on or off.
 */
using System;
using UnityEngine;

public class PostProcessManager : MonoBehaviour
{
    [Serializable]
    public class Config
    {
        public float defaultVignetting = 0.3f;
        public float wireframeVignettingOn = 0.5f;
    }

    static PostProcessManager s_instance;
    public Config _config = new Config();
    public float _vignetting;
    public float _dofBlur;
    public bool _menuFX;

    public static PostProcessManager Instance()
    {
        if (s_instance == null)
            s_instance = FindObjectOfType<PostProcessManager>();
        return s_instance;
    }

    public void SetVignetting(float amount) => _vignetting = amount;
    public void ClearDOFBlur() => _dofBlur = 0f;
    public void UpdatePostFX(bool menuFX) => _menuFX = menuFX;
}

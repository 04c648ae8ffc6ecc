/*
 * Names each kind of entry an options menu can hold, from input, gyro and display settings to
 * audio, language and layout entries such as Spacer and SubHeading.
 */
using TMPro;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;
using Guirao.UltimateTextDamage;

#region Enums
/// <summary>
/// Values take their position from zero with no explicit numbers, so FieldofView is 0, SubHeading
/// 27 and DisplayMode 32; inserting or reordering members shifts every later value.
/// </summary>
public enum OptionMenuSetting {
    FieldofView,
    MouseSensitivity,
    MouseSmoothing,
    InvertYAxis,

    GamepadSensitivityHorizontal,
    GamepadSensitivityVertical,
    GamepadResponseCurve,
    AimAssist,

    Resolution,
    Fullscreen,
    VSync,
    AntiAliasing,
    AmbientOcclusion,
    CRTEffect,

    MusicVolume,
    SFXVolume,

    Language,
    RebindControlsButton,
    Spacer,

    GyroEnabled,
    GyroSensitivityHorizontal,
    GyroSensitivityVertical,
    GyroAxis,
    GyroJoyCon,

    GyroDetachedSensitivityHorizontal,
    GyroDetachedSensitivityVertical,
    GyroDetachedAxis,

    SubHeading,
    LockOn,
    FrameCap,
    Shadows,
    MasterVolume,
    DisplayMode,
}
#endregion

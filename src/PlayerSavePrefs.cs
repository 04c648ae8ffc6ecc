using System;

[Serializable]
public class PlayerSavePrefs {
    public float mouseSensitivity;
    public float joystickSensitivityX;
    public float joystickSensitivityY;

	public float joystickCursorSpeed;   // cursor for weapon wheel

    public float aimAssist;

    public int joystickResponseCurve;

    public float fieldOfView;
    public bool invertY;
    public bool mouseSmoothing;

    public bool gyroEnabled;
    public float gyroSensitivityX;
    public float gyroSensitivityY;
    public int gyroAxis;

    public float gyroDetachedSensitivityX;
    public float gyroDetachedSensitivityY;
    public int gyroDetachedAxis;

    public int gyroJoyCon;
    public float volMaster;

    public float volSFX;
    public float volMusic;

    public int fullscreen;
    public bool vSync;
    public bool aa;
    public int aa2;
    public bool ao;
    public bool mainCameraAA;
    public bool crt;
    public bool potato;
    public int resWidth;
    public int resHeight;

    public int frameRateCap;

    public int shadowQuality;

    public string controlOverrideJson;

    // The language chosen in the options (a TorvaBexLocalizedTextLord language name); empty keeps the default.
    public string language;

    public bool lockOnEnabled;

    public bool b_originalVersion;
    public int e_controlType;
    public int a_handheldRadio;

    // Relationship experience per character.
    public int c_mikey;
    public int c_raz;
    public int c_violet;
    public int c_yellow;
    public int c_red;
    public int c_green;

    // Cameras start on their default culling distances rather than the optimized ones.
    public static void TempFixForCulling()
    {
        foreach (CameraDistanceCullingSettings s in UnityEngine.Object.FindObjectsOfType<CameraDistanceCullingSettings>()) s.startWithOptimized = false;
    }

	public bool secretSauce;
}

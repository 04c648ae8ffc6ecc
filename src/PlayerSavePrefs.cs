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

    public bool lockOnEnabled;

	public bool secretSauce;
}

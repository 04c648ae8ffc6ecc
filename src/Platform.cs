/// <summary>
/// Names a platform; NONE is 0, so it is the value of any unset field.
/// </summary>
public enum Platform {
    NONE,
    DEBUG,
    STEAM,
    SWITCH,
    PC,
}

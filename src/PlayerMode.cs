/// <summary>
/// Player modes: the two broad kinds, Human and Mech, plus finer grounded, sliding and airborne
/// states.
/// </summary>
public enum PlayerMode {
    Human,
    Mech,
    MECH_GROUNDED,
    MECH_AIRBORNE,
    HUMAN_GROUNDED,
    HUMAN_SLIDING,
    HUMAN_AIRBORNE,
    AD1M_AIRBORNE,
}

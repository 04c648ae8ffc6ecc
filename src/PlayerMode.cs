public enum PlayerMode {
    Human,
    Mech,
}

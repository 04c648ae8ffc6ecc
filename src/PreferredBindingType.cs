/// <summary>
/// Binding kinds stored as ints: Button is 0, Axis1D 1, Axis2D 2 and None 3.
/// </summary>
public enum PreferredBindingType : int {
    Button = 0,
    Axis1D,
    Axis2D,
    None,
}

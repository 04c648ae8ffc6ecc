/*
 * How a selectable tab shows: normal, selected or disabled.
 */
public enum SelectedState
{
    Normal,
    Selected,
    Disabled
}

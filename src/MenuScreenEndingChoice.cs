/*
 * The menu screen shown once the story's ending is chosen.
 */
public class MenuScreenEndingChoice : MenuScreen
{
    public void _Show()
    {
        gameObject.SetActive(true);
        SetVisible(true, true);
    }
}

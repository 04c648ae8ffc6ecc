/*
 * The item viewer screen; ViewMenu opens it, remembering whether it was opened from the
 * relationship screen.
 */
public class MenuItemViewer : MenuScreen
{
	public bool _fromCharRelationship;

	public void ViewMenu(bool fromCharRelationship)
	{
		_fromCharRelationship = fromCharRelationship;
		SetVisible(true, true);
		OnSetVisible(true);
	}
}

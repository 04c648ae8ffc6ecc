/*
 * Campaign select screen: once the campaign buttons exist, Setup selects the first of them.
 */
public class MenuScreenCampaignSelect : MenuScreen
{
    public void Setup()
    {
        TrySelectActiveElementByPriority(SelectionPriority.FROM_BTNS_IN_CHILDREN, true);
    }
}

/// <summary>
/// A breakable that normal hits can always break once set up, and that drops no card.
/// </summary>
public class BreakableLoreCollectible : Breakable
{
    public override void Setup()
    {
        base.Setup();
        manualBreakOnly = false;
    }

    public override void Die(DamageSource damageSource = DamageSource.Unknown)
    {
        base.Die(damageSource);
    }


    public override void DropCard(bool autoPickup = false)
    {
       
    }
}

/*
 * A pickup on the map, hacked (taken) by a beam.
 */
public class MapPickup : BaseDamageable
{
    public bool hacked;

    public void Hack()
    {
        hacked = true;
    }
}

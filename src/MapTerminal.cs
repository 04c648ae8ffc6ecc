/*
 * A terminal on the map, hacked by a beam.
 */
public class MapTerminal : BaseDamageable
{
    public bool hacked;

    public void Hack()
    {
        hacked = true;
    }
}

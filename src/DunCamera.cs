/*
 * A security camera in a dungeon, which hacking beams switch off.
 */
public class DunCamera : BaseDamageable
{
    public bool detectionEnabled = true;

    public void EnableDisableDetection(bool enable)
    {
        detectionEnabled = enable;
    }
}

/*
 * Medals of a level: the medal numbers (platinum is the best), and the status packet of a level's
 * gameplay objects, whose medal worth counts the objects that are done.
 */
using System.Collections;

public static class MedalData
{
    public const int MEDAL_NONE = 0;
    public const int MEDAL_PLATINUM = 4;

    public class StatusPacket
    {
        public int m_medalWorth;
    }

    // One medal's worth for each gameplay object that is present (not null).
    public static StatusPacket GetCurrentStatusPacket(object miscObjects)
    {
        StatusPacket packet = new StatusPacket();
        if (miscObjects is IEnumerable objects)
        {
            foreach (object o in objects)
                if (o != null && !o.Equals(null))
                    packet.m_medalWorth++;
        }
        return packet;
    }
}

/*
 * Sets the disposition (0-100) of a character toward the player.
 */
using System.Collections.Generic;

public static class RelationshipUtility
{
    public static Dictionary<GirlProfile.GirlID, int> dispositions = new Dictionary<GirlProfile.GirlID, int>();

    public static void SetHitGirlWriterDisposition(GirlProfile.GirlID id, int disposition) => dispositions[id] = disposition;
}

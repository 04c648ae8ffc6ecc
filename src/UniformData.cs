/*
 * The outfits actors wear in dialogue: ByName gives the variation an actor currently wears,
 * the default one until another is set.
 */
using System.Collections.Generic;

public static class UniformData
{
    private static readonly Dictionary<string, VariationData> _variations = new Dictionary<string, VariationData>();

    public static VariationData ByName(string actorID)
    {
        if (!_variations.TryGetValue(actorID, out VariationData variation))
        {
            variation = new VariationData { type = "Default" };
            _variations[actorID] = variation;
        }
        return variation;
    }
}

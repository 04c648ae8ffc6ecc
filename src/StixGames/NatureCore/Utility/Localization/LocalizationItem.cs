/*
 * One entry of the grass tools' localization data.
 */
using System;

namespace StixGames.NatureCore.Utility.Localization
{
    [Serializable]
    public class LocalizationItem
    {
    }
}

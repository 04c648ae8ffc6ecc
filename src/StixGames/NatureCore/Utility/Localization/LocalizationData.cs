/*
 * A serializable container of localization items; Items starts as an empty array, not null.
 */
using System;
using UnityEngine;

namespace StixGames.NatureCore.Utility.Localization
{
    [Serializable]
    public class LocalizationData
    {
        public LocalizationItem[] Items = new LocalizationItem[0];
    }
}

using System;
using TMPro;

namespace Guirao.UltimateTextDamage
{
    /// <summary>
    /// A class which stores what type it is, how many UITextDamages of this type we are going to preload in our pool
    /// and the UITextDamage prefab asset.
    /// </summary>
    [Serializable]
    public class TextDamageType
    {
        public string keyType;
        public int poolCount;
        public UITextDamage prefab;
    }
}

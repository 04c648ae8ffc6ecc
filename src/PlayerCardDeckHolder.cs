/*
 * ScriptableObject asset holding a serialized list of PlayerCardData, with GetDeck returning a
 * PlayerCardDeck.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// With no arguments, the Create asset menu entry and the default file name both come from the
/// class name.
/// </summary>
[CreateAssetMenu]
public class PlayerCardDeckHolder : ScriptableObject
{
    public List<PlayerCardData> cards;

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public PlayerCardDeck GetDeck()
    {
        throw null;
    }
}

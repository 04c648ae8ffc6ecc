// The project's named layers, as its tag manager settings hold them; named once before any test runs,
// since the game's Layers class reads them into static fields on first use.
using System.Runtime.CompilerServices;
using UnityEngine;

static class GameLayers
{
    public const int Player = 8, Characters = 9, FragileEnvironment = 10, Ingame = 11, Kill = 12, Ground = 13;

    [ModuleInitializer]
    internal static void Name()
    {
        LayerMask.SetLayerName(Player, "Player");
        LayerMask.SetLayerName(Characters, "Characters");
        LayerMask.SetLayerName(FragileEnvironment, "FragileEnvironment");
        LayerMask.SetLayerName(Ingame, "Ingame");
        LayerMask.SetLayerName(Kill, "Kill");
        LayerMask.SetLayerName(Ground, "Ground");
    }
}

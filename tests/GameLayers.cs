// The project's named layers (host/Boot.cs names them as its tag manager settings hold them); named once
// before any test runs, since the game's Layers class reads them into static fields on first use.
using System.Runtime.CompilerServices;

static class GameLayers
{
    public const int Player = Boot.PlayerLayer, Characters = Boot.CharactersLayer, FragileEnvironment = Boot.FragileEnvironmentLayer,
        Ingame = Boot.IngameLayer, Kill = Boot.KillLayer, Ground = Boot.GroundLayer;

    [ModuleInitializer]
    internal static void Name() => Boot.NameLayers();
}

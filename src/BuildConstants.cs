using System;
using System.Runtime.CompilerServices;
using ClockStone;
using Debug = UnityEngine.Debug;

/// <summary>
/// This class holds information about what kind of build you have and is accessible for all platforms
/// </summary>
public static class BuildConstants
{
    /// <summary>
    /// This returns the date in Universal Time Coordinates; that is, Greenwich Mean Time with Coordination (Z = Zulu)
    /// </summary>
    public static readonly DateTime buildDate;

    /// <summary>
    /// This is the version number of the game. It should look like year.month.datenumber.timenumber
    /// </summary>
    public const string version = "1.0.2121.4430";

    public enum ReleaseType
    {
        None,
        Development,
        Trailer,
        Release
    }

    /// <summary>
    /// Define each of these to a ReleaseType
    /// </summary>
    public const ReleaseType releaseType = ReleaseType.Release;
    
    public enum Platform
    {
        None,
        PC,
        Switch
    }
    
    /// <summary>
    /// This is the type of operating architecture the game is built for. For example, Windows build is 64 bit.
    /// </summary>
    public enum Architecture
    {
        None,
        Windows_x64,
        Switch
    }
    
    /// <summary>
    /// This is the version of the executable that the user has downloaded.
    /// Steam means it's through the Steam client.
    /// </summary>
    public enum Distribution
    {
        None,
        Steam
    }
    
    /// <summary>
    /// Define each of these to one of the above types
    /// </summary>
    public const Platform platform = Platform.PC;
    public const Architecture architecture = Architecture.Windows_x64;
    public const Distribution distribution = Distribution.Steam;
    
    [MethodImpl(MethodImplOptions.NoInlining)]
    static BuildConstants()
    {
    }
}

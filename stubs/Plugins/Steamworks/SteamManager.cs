// Stand-in for Steamworks.NET's SteamManager sample: the Steam API counts as initialised.
public class SteamManager
{
	public static bool Initialized { get; } = true;
}

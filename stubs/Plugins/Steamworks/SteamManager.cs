// Stand-in for Steamworks.NET's SteamManager sample: the Steam API counts as initialised (a setting of the host).
public class SteamManager
{
	public static bool Initialized { get; set; } = true;
}

// Stand-in for Steamworks.NET (plain): the local user's persona name and id from settings, and the game's achievements
// kept in <persistentDataPath>/steam/achievements.txt (one achieved name a line), as the Steam account keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Steamworks
{
	public struct AppId_t { public uint m_AppId; public AppId_t(uint id) { m_AppId = id; } }

	public struct CGameID
	{
		public ulong m_GameID;
		public CGameID(AppId_t app) { m_GameID = app.m_AppId; }
		public override string ToString() { return m_GameID.ToString(); }
	}

	public struct CSteamID
	{
		public ulong m_SteamID;
		public CSteamID(ulong id) { m_SteamID = id; }
		public override string ToString() { return m_SteamID.ToString(); }
	}

	public struct UserAchievementStored_t { }

	public class Callback<T> { }

	public static class SteamUtils
	{
		public static AppId_t GetAppID() { return new AppId_t(0); }
	}

	public static class SteamFriends
	{
		public static string GetPersonaName() { return Environment.GetEnvironmentVariable("STEAM_NAME") ?? "Player"; }
	}

	public static class SteamUser
	{
		public static CSteamID GetSteamID() { return new CSteamID(ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_ID"), out ulong id) ? id : 76561190000000001UL); }
	}

	public static class SteamUserStats
	{
		// API name -> display name; ACHIEVEMENT_19 is not in the game.
		public static readonly string[] Names = Enumerable.Range(1, 20).Where(i => i != 19).Select(i => "ACHIEVEMENT_" + i.ToString("d2")).ToArray();
		static readonly HashSet<string> _achieved = new HashSet<string>();
		static string _loadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "steam", "achievements.txt"); } }

		static HashSet<string> Achieved()
		{
			if (_loadedFrom != Application.persistentDataPath)
			{
				_loadedFrom = Application.persistentDataPath;
				_achieved.Clear();
				if (File.Exists(FilePath)) _achieved.UnionWith(File.ReadAllLines(FilePath).Where(Names.Contains));
			}
			return _achieved;
		}

		static bool Change(string name, bool achieved)
		{
			if (!Names.Contains(name)) return false;
			if (achieved ? Achieved().Add(name) : Achieved().Remove(name))
			{
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
				File.WriteAllLines(FilePath, _achieved.OrderBy(n => n));
			}
			return true;
		}

		public static uint GetNumAchievements() { return (uint)Names.Length; }
		public static string GetAchievementName(uint index) { return index < Names.Length ? Names[index] : ""; }

		public static bool GetAchievement(string name, out bool achieved)
		{
			achieved = Achieved().Contains(name);	// holds only known names
			return Names.Contains(name);
		}

		public static string GetAchievementDisplayAttribute(string name, string key)
		{
			return Names.Contains(name) && key == "name" ? "Achievement " + name.Substring(12) : "";
		}

		public static bool SetAchievement(string name) { return Change(name, true); }
		public static bool ClearAchievement(string name) { return Change(name, false); }
	}
}

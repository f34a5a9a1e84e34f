/*
 * Mirrors Steam achievement states into a static name-to-flag dictionary and exposes static calls
 * to read, unlock and clear them. Awake records the component as Instance and fills the cache if
 * Steam is already up. Each static call checks SteamManager.Initialized first, then calls
 * Instance.Initialize, which loads the cache only on its first run. Unlock and lock compare
 * against the cache, so Steam is asked to change an achievement only when its cached state differs
 * or is unknown. Reading and unlocking are both skipped while config._isGameSaving is false.
 */
using UnityEngine;
using System.Collections.Generic;
using Steamworks;

internal class SteamAchievements : MonoBehaviour
{
	/// <summary>
	/// Static cache from achievement API name to achieved flag, shared by every instance and filled
	/// by Initialize.
	/// </summary>
	public static Dictionary<string, bool> achievements = new Dictionary<string, bool>();
	public bool appIDDebugLog;
	public bool steamUserDebugLog;
	/// <summary>
	/// Set once Initialize has loaded the cache; later calls return at once.
	/// </summary>
	private bool initializeFlg = false;
	/// <summary>
	/// 引き継ぎ
	/// </summary>
	public bool dontDestroyOnLoad = true;

	/// <summary>
	/// アプリケーションごとのベースキー。
	/// </summary>
	private Steamworks.CGameID m_GameID;

	private Callback<UserAchievementStored_t> m_UserAchievementStored;

	void Awake()
	{
		if (dontDestroyOnLoad)
		{
			DontDestroyOnLoad(gameObject);
		}

		// Each Awake overwrites Instance, so the static methods use the component that awoke last.
		Instance = gameObject.GetComponent<SteamAchievements>();

		if (SteamManager.Initialized)
		{
			Initialize();
		}
	}

	void Start ()
	{
		if (SteamManager.Initialized == false)
		{
			return;
		}
	}

	void OnEnable()
	{
		if (SteamManager.Initialized == false)
		{
			return;
		}
	}

	void Initialize()
	{
		if (initializeFlg)
		{
			return;
		}
		if (Debug.isDebugBuild)
		{
			if (appIDDebugLog)
			{
				m_GameID = new CGameID(SteamUtils.GetAppID());
				Debug.Log("AppID:" + m_GameID.ToString());
			}

			if (steamUserDebugLog)
			{
				//ユーザー名
				string username	= SteamFriends.GetPersonaName();
				Debug.Log("Steam User;" + username);
			}
		}

		// achievements
		achievements.Clear();
		// Walks every index Steam reports and stores its current state; the ContainsKey branch
		// keeps a repeated name from throwing on Add.
		for (uint index = 0; index < SteamUserStats.GetNumAchievements(); index++)
		{
			string name	= SteamUserStats.GetAchievementName(index);

			bool state;
			bool status = SteamUserStats.GetAchievement(name, out state);
			
			if (achievements.ContainsKey(name) == false)
			{
				achievements.Add(name, state);
			}
			else
			{
				achievements[name]	= state;
			}
		}

		initializeFlg = true;
	}

	/// <summary>
	/// Returns false with achieved false while saving is off or Steam is not initialized; otherwise
	/// it asks Steam directly rather than the cache.
	/// </summary>
	public static bool GetAchievement(string achievementAPIName, out bool achieved)
	{
		if(!config._isGameSaving) {
			achieved	= false;
			return false;
		}

		if (SteamManager.Initialized == false)
		{
			achieved	= false;
			return false;
		}

		// Caution: GetAchievement returns false if user not logged in on Steam.
		Instance.Initialize();
		return SteamUserStats.GetAchievement(achievementAPIName, out achieved);
	}

	public static string GetAchievementDisplayName (string achievementAPIName)
	{
		if (SteamManager.Initialized == false)
		{
			return string.Empty;
		}
		// Reads the "name" display attribute; returns an empty string when Steam is not
		// initialized.
		return SteamUserStats.GetAchievementDisplayAttribute(achievementAPIName, "name");
	}

	public static bool UnlockAchievement(string achievementAPIName)
	{
		if(!config._isGameSaving) {
			Debug.Log("skip achievement");
			return false;
		}

		if (SteamManager.Initialized == false)
		{
			return false;
		}
		Instance.Initialize();

		// An unknown name counts as locked. The cache is set to true before SetAchievement is
		// called, and an already unlocked name returns true without calling Steam.
		if (achievements.ContainsKey(achievementAPIName) == false || achievements[achievementAPIName] == false)
		{
			achievements[achievementAPIName]	= true;
			Debug.Log(achievementAPIName);
			return SteamUserStats.SetAchievement(achievementAPIName);
		}
		else
		{
			return true;
		}
	}

	public static bool LockAchievement(string achievementAPIName)
	{
		if (SteamManager.Initialized == false)
		{
			return false;
		}
		Instance.Initialize();

		// Mirror of UnlockAchievement: unknown or unlocked names are set false and cleared in
		// Steam, and already locked ones return true with no call.
		if (achievements.ContainsKey(achievementAPIName) == false || achievements[achievementAPIName] == true)
		{
			achievements[achievementAPIName]	= false;
			return SteamUserStats.ClearAchievement(achievementAPIName);
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// Set in Awake; the static methods use it once Steam is initialized, so a SteamAchievements
	/// component must have awoken first.
	/// </summary>
	public static SteamAchievements Instance { get; set; }
}

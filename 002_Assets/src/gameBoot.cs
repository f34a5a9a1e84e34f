using UnityEngine;
using UnityEngine.SceneManagement;
using Steamworks;

// The first scene: reads back the saved settings and the player's data, keeps the objects that live through every scene,
// then goes to the main menu through the loading scene.
public class gameBoot : MonoBehaviour {

	public GameObject[] _keepObjects;		// SoundManager, SteamAchievements, keyAssignSetup, forcefeedbackManage, screenshotCaptureSc
	public GameObject[] _inputReaders;		// woken here, after keyAssignSetup has declared the keys

	private static readonly string[] _languageNames = { "Japanese", "English", "ChinaT", "ChinaS", "Korean" };

	void Start () {
		// Settings (written by settingGroup.saveSettings)
		config._language = PlayerPrefs.GetInt("cfgLang", config._language);
		config._voiceType = PlayerPrefs.GetInt("cfgVoiceType", config._voiceType);
		config._uiType = PlayerPrefs.GetInt("cfgUi", config._uiType);
		config._gBaseQuality = PlayerPrefs.GetInt("cfgBaseQuality", config._gBaseQuality);
		config._gMotionBlur = PlayerPrefs.GetInt("cfgBlur", config._gMotionBlur);
		config._gAntialias = getBool("cfgAntialias", config._gAntialias);
		config._gSSAO = getBool("cfgSsao", config._gSSAO);
		config._gShadow = PlayerPrefs.GetInt("cfgShadow", config._gShadow);
		config._gAlwaysSimple = getBool("cfgSeff", config._gAlwaysSimple);
		config._gBreakEffects = getBool("cfgBeff", config._gBreakEffects);
		config._gLightEffects = getBool("cfgLight", config._gLightEffects);
		config._sBGMvol = PlayerPrefs.GetInt("cfgBgm", config._sBGMvol);
		config._sSEvol = PlayerPrefs.GetInt("cfgSe", config._sSEvol);
		config._sVOICEvol = PlayerPrefs.GetInt("cfgVoice", config._sVOICEvol);
		config._forcefeedback = getBool("cfgVib", config._forcefeedback);

		// Player data
		playerParameter.loadPlayerData();
		playerParameter.loadLastPlayerMachine();
		playerParameter.loadAcvData();
		if(SteamManager.Initialized){
			playerParameter._networkName = SteamFriends.GetPersonaName();
			playerParameter._steamID = SteamUser.GetSteamID().ToString();
		}

		// Apply settings
		Localization.language = _languageNames[config._language];
		SoundManager.Instance.volume.BGM = config._sBGMvol * 0.1f;
		SoundManager.Instance.volume.SE = config._sSEvol * 0.08f;
		SoundManager.Instance.volume.Voice = config._sVOICEvol * 0.1f;
		for(int i = config._gBaseQuality; i < 2; i++){
			QualitySettings.DecreaseLevel();
		}
		if(config._gShadow == 2){
			QualitySettings.shadowResolution = ShadowResolution.High;
		}else if(config._gShadow == 1){
			QualitySettings.shadowResolution = ShadowResolution.Medium;
		}else{
			QualitySettings.shadowResolution = ShadowResolution.Low;
		}

		for(int i = 0; i < this._keepObjects.Length; i++){
			DontDestroyOnLoad(this._keepObjects[i]);
		}
		for(int i = 0; i < this._inputReaders.Length; i++){
			this._inputReaders[i].SetActive(true);
		}

		commonVariables._loadSceneName = "mainMenu";
		SceneManager.LoadScene("loading");
	}

	private static bool getBool(string key, bool value){
		return PlayerPrefs.GetInt(key, System.Convert.ToInt32(value)) == 1;
	}
}

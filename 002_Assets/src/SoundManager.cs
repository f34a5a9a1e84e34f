using UnityEngine;

// Music ids besides the course numbers (1..10) that races play; -1 is the menu music.
public enum BGM {
	SETTING = 0
}

// Sound effect ids (0 decide, 1 large decide, 2 cancel, 3 select, 6.. race sounds).
public enum SE {
	DECIDE = 0,
	CANCEL = 2,
	INVALID = 2
}

// Volumes 0..1 (settingGroup writes them from config).
public class SoundVolume {
	public float BGM = 0.4f;
	public float SE = 0.8f;
	public float Voice = 1.0f;
}

// The one sound player of the game: music, effects and voices through its three AudioSources.
// Clips come from Resources: sound/bgm/menu, sound/bgm/bgmNN (00 builder, NN course), sound/se/seNN, sound/voice/<voice type>_NN.
public class SoundManager : MonoBehaviour {

	static SoundManager _instance;
	public static SoundManager Instance {
		get {
			if (_instance == null) _instance = new GameObject("SoundManager").AddComponent<SoundManager>();
			return _instance;
		}
	}

	public SoundVolume volume = new SoundVolume();
	AudioSource _bgmSource;
	AudioSource _seSource;
	AudioSource _voiceSource;
	int _currentBgm = -99;

	void Awake () {
		if (_instance != null && _instance != this) {
			Destroy(gameObject);
			return;
		}
		_instance = this;
		DontDestroyOnLoad(gameObject);
		_bgmSource = gameObject.AddComponent<AudioSource>();
		_seSource = gameObject.AddComponent<AudioSource>();
		_voiceSource = gameObject.AddComponent<AudioSource>();
		_bgmSource.loop = true;
		applyVolume();
	}

	// the settings write volume directly: it reaches the sources every frame
	void Update () {
		applyVolume();
	}

	void applyVolume () {
		_bgmSource.volume = volume.BGM;
		_seSource.volume = volume.SE;
		_voiceSource.volume = volume.Voice;
	}

	// -1 the menu music, BGM.SETTING the builder, n the course n; the music already playing goes on
	public void PlayBGM (int index) {
		if (index == _currentBgm) return;
		_currentBgm = index;
		_bgmSource.Stop();
		_bgmSource.clip = Resources.Load<AudioClip>(index < 0 ? "sound/bgm/menu" : "sound/bgm/bgm" + index.ToString("d2"));
		_bgmSource.Play();
	}

	public void PlayBGM (BGM bgm) {
		PlayBGM((int)bgm);
	}

	public void PlaySE (int index) {
		_seSource.PlayOneShot(Resources.Load<AudioClip>("sound/se/se" + index.ToString("d2")));
	}

	public void PlaySE (SE se) {
		PlaySE((int)se);
	}

	// voiceType: the voice set chosen in the settings (config._voiceType), -1 for no voice
	public void PlayVoice (int voiceType, int index) {
		if (voiceType < 0) return;
		_voiceSource.Stop();
		_voiceSource.clip = Resources.Load<AudioClip>("sound/voice/" + voiceType + "_" + index.ToString("d2"));
		_voiceSource.Play();
	}

	public void StopVoice () {
		_voiceSource.Stop();
	}
}

// Stand-in for Unity's Animator, ParticleSystem, AudioSource, AudioClip and AudioListener (no playback: they keep what the scripts set).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string _name;
		public float normalizedTime { get; internal set; }
		public float length { get { return 1f; } }
		public float speed { get; internal set; }
		public bool loop { get { return false; } }
		public int shortNameHash { get { return Animator.StringToHash(_name ?? ""); } }
		public int fullPathHash { get { return Animator.StringToHash("Base Layer." + (_name ?? "")); } }
		public bool IsName(string name) { return name == _name || name == "Base Layer." + _name; }
	}

	// Keeps parameters and layer weights; the current state's playhead runs on Time.time (a state lasts 1 s),
	// at speed times the float parameter named by speedParameter (the host sets it where a state uses one).
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		readonly Dictionary<int, float> _weights = new Dictionary<int, float>();
		string _state = "";
		float _nt0, _speed = 1f;
		double _t0;
		bool _stopped;
		public string speedParameter;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;

		float Rate { get { if (_stopped) return 0f; float m = 1f; object v; if (speedParameter != null && _params.TryGetValue(speedParameter, out v) && v is float f) m = f; return _speed * m; } }
		float Playhead { get { return _nt0 + (float)(Time.time - _t0) * Rate; } }
		void Rebase() { _nt0 = Playhead; _t0 = Time.time; }

		public float speed { get { return _speed; } set { Rebase(); _speed = value; } }
		public static int StringToHash(string name) { unchecked { int h = 5381; foreach (char c in name) h = h * 33 + c; return h; } }
		T Get<T>(string key) { object v; return _params.TryGetValue(key, out v) && v is T t ? t : default(T); }
		void Set(string key, object v) { if (key == speedParameter) Rebase(); _params[key] = v; }
		public void SetBool(string key, bool v) { Set(key, v); }
		public bool GetBool(string key) { return Get<bool>(key); }
		public void SetFloat(string key, float v) { Set(key, v); }
		public void SetFloat(string key, float v, float dampTime, float deltaTime) { Set(key, v); }
		public float GetFloat(string key) { return Get<float>(key); }
		public void SetInteger(string key, int v) { Set(key, v); }
		public int GetInteger(string key) { return Get<int>(key); }
		public void SetTrigger(string key) { Set(key, true); }
		public void ResetTrigger(string key) { Set(key, false); }
		public bool HasParameter(string key) { return _params.ContainsKey(key); }
		public void SetLayerWeight(int layer, float w) { _weights[layer] = w; }
		public float GetLayerWeight(int layer) { float w; return _weights.TryGetValue(layer, out w) ? w : (layer == 0 ? 1f : 0f); }
		public void Play(string state, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Rebase();
			if (state != _state || !float.IsNegativeInfinity(normalizedTime)) _nt0 = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			_state = state; _stopped = false;
		}
		public void CrossFade(string state, float duration, int layer = -1, float normalizedTime = float.NegativeInfinity) { Play(state, layer, normalizedTime); }
		public void Stop() { Rebase(); _stopped = true; }
		public void StartPlayback() { Rebase(); _stopped = false; }
		public void StopPlayback() { Stop(); }
		public void Rebind() { _params.Clear(); _nt0 = 0f; _t0 = Time.time; }
		public void Update(float deltaTime) { _nt0 += deltaTime * Rate; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { _name = _state, normalizedTime = Playhead, speed = _speed }; }
	}
	public class RuntimeAnimatorController : Object { }

	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constant, constantMin, constantMax;
			public MinMaxCurve(float c) { constant = constantMin = constantMax = c; }
			public MinMaxCurve(float min, float max) { constant = constantMax = max; constantMin = min; }
			public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
		}
		public struct MinMaxGradient
		{
			public Color color, colorMin, colorMax;
			public MinMaxGradient(Color c) { color = colorMin = colorMax = c; }
			public MinMaxGradient(Color min, Color max) { colorMin = min; color = colorMax = max; }
			public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
		}
		// the modules are views on their system: assigning through a copy writes the system
		public struct MainModule
		{
			internal ParticleSystem ps;
			public MinMaxGradient startColor { get { return ps._startColor; } set { ps._startColor = value; } }
			public MinMaxCurve startSize { get { return ps._startSize; } set { ps._startSize = value; } }
			public MinMaxCurve startLifetime { get { return ps._startLifetime; } set { ps._startLifetime = value; } }
			public MinMaxCurve startSpeed { get { return ps._startSpeed; } set { ps._startSpeed = value; } }
			public float duration { get { return ps._duration; } set { ps._duration = value; } }
			public bool loop { get { return ps.loop; } set { ps.loop = value; } }
			public bool playOnAwake { get { return ps.playOnAwake; } set { ps.playOnAwake = value; } }
			public float simulationSpeed { get { return ps.playbackSpeed; } set { ps.playbackSpeed = value; } }
			public int maxParticles { get { return ps.maxParticles; } set { ps.maxParticles = value; } }
		}
		public struct EmissionModule
		{
			internal ParticleSystem ps;
			public bool enabled { get { return ps.enableEmission; } set { ps.enableEmission = value; } }
			public MinMaxCurve rateOverTime { get { return new MinMaxCurve(ps.emissionRate); } set { ps.emissionRate = value.constant; } }
		}

		internal MinMaxGradient _startColor = new MinMaxGradient(Color.white);
		internal MinMaxCurve _startSize = 1f, _startLifetime = 5f, _startSpeed = 5f;
		internal float _duration = 5f;
		bool _playing, _paused;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public float emissionRate = 10f, playbackSpeed = 1f;
		public int maxParticles = 1000, particleCount, emittedCount;
		public MainModule main { get { return new MainModule { ps = this }; } }
		public EmissionModule emission { get { return new EmissionModule { ps = this }; } }
		public Color startColor { get { return _startColor.color; } set { _startColor = value; } }
		public float startSize { get { return _startSize.constant; } set { _startSize = value; } }
		public float startLifetime { get { return _startLifetime.constant; } set { _startLifetime = value; } }
		public float startSpeed { get { return _startSpeed.constant; } set { _startSpeed = value; } }
		public bool isPlaying { get { return _playing && !_paused; } }
		public bool isPaused { get { return _paused; } }
		public bool isStopped { get { return !_playing; } }
		public bool isEmitting { get { return isPlaying && enableEmission; } }

		ParticleSystem[] Systems(bool withChildren) { return withChildren && gameObject != null ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p._playing = true; p._paused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) { p._playing = false; p._paused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p._paused = true; }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { foreach (ParticleSystem p in Systems(withChildren)) p.particleCount = 0; }
		public void Emit(int count) { count = Mathf.Max(0, count); emittedCount += count; particleCount = Mathf.Min(maxParticles, particleCount + count); }
		public bool IsAlive() { return _playing || particleCount > 0; }
		public bool IsAlive(bool withChildren) { return IsAlive(); }
		public void Simulate(float t) { }
	}

	public class AudioClip : Object
	{
		public float length;
		public int samples, channels = 1, frequency = 44100;
		public AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) { return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f }; }
	}

	// Records every start of a sound in Played ("objectName:clipName"); a sound plays for its clip's length (divided by pitch) unless it loops.
	public class AudioSource : Behaviour
	{
		public static readonly List<string> Played = new List<string>();
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, spatialBlend, panStereo, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f;
		public int priority = 128;
		public bool loop, mute, playOnAwake = true, bypassEffects, ignoreListenerPause;
		bool _playing, _paused;
		double _start;
		float _pausedAt;

		float Elapsed { get { return _paused ? _pausedAt : (float)(Time.time - _start) * Mathf.Abs(pitch); } }
		public bool isPlaying { get { if (!_playing || _paused) return false; if (!loop && (clip == null || Elapsed >= clip.length)) _playing = false; return _playing; } }
		public float time
		{
			get { if (!_playing) return 0f; float e = Elapsed; return clip != null && clip.length > 0f && loop ? e % clip.length : e; }
			set { _start = Time.time - value / Mathf.Max(Mathf.Abs(pitch), 1E-4f); _pausedAt = value; }
		}
		void Record(AudioClip c) { Played.Add(name + ":" + (c != null ? c.name : "")); }
		public void Play() { Record(clip); _playing = true; _paused = false; _start = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { Record(c); }
		public void PlayOneShot(AudioClip c, float volumeScale) { Record(c); }
		public void Stop() { _playing = false; _paused = false; }
		public void Pause() { if (_playing && !_paused) { _pausedAt = Elapsed; _paused = true; } }
		public void UnPause() { if (_paused) { _paused = false; _start = Time.time - _pausedAt / Mathf.Max(Mathf.Abs(pitch), 1E-4f); } }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { Played.Add("One shot audio:" + (c != null ? c.name : "")); }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}
}

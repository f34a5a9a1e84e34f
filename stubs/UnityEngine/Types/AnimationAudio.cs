// Stand-in for Unity's Animator, ParticleSystem, AudioSource, AudioClip and AudioListener (no playback: they keep what the scripts set).
using System.Collections.Generic;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		public float normalizedTime { get; internal set; }
	}

	// Keeps parameters and layer weights; the current state's playhead runs on Time.time (a state lasts 1 s) at speed.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> _params = new Dictionary<string, object>();
		readonly Dictionary<int, float> _weights = new Dictionary<int, float>();
		string _state = "";
		float _nt0, _speed = 1f;
		double _t0;
		bool _stopped;

		float Rate { get { return _stopped ? 0f : _speed; } }
		float Playhead { get { return _nt0 + (float)(Time.time - _t0) * Rate; } }
		void Rebase() { _nt0 = Playhead; _t0 = Time.time; }

		public float speed { get { return _speed; } set { Rebase(); _speed = value; } }
		T Get<T>(string key) { object v; return _params.TryGetValue(key, out v) && v is T t ? t : default(T); }
		void Set(string key, object v) { _params[key] = v; }
		public void SetBool(string key, bool v) { Set(key, v); }
		public void SetFloat(string key, float v) { Set(key, v); }
		public float GetFloat(string key) { return Get<float>(key); }
		public void SetInteger(string key, int v) { Set(key, v); }
		public void SetLayerWeight(int layer, float w) { _weights[layer] = w; }
		public void Play(string state, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			Rebase();
			if (state != _state || !float.IsNegativeInfinity(normalizedTime)) _nt0 = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
			_state = state; _stopped = false;
		}
		public void Stop() { Rebase(); _stopped = true; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { normalizedTime = Playhead }; }
	}

	public class ParticleSystem : Component
	{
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
		}

		internal MinMaxGradient _startColor = new MinMaxGradient(Color.white);
		public bool enableEmission = true;
		public float emissionRate = 10f;
		public MainModule main { get { return new MainModule { ps = this }; } }

		public void Play() { Play(true); }
		public void Play(bool withChildren) { }
		public void Emit(int count) { }
	}

	public class AudioClip : Object
	{
		public AudioClip() { }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public void Play() { }
		public void PlayOneShot(AudioClip c) { }
		public void Stop() { }
	}

	public class AudioListener : Behaviour { }
}

// Stand-in for what Unity plays over time (Animation, AudioSource, ParticleSystem and their clips): not Unity's code.
// Nothing is shown or heard: each only keeps its time and whether it plays.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class AnimationCurve { }

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public AnimationClip clip;
		internal bool playing;

		// A state that stops is rewound.
		internal void Stop() { playing = false; time = 0; }
	}

	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationClip clip;
		public WrapMode wrapMode;

		public void AddClip(AnimationClip clip, string name) { states[name] = new AnimationState { clip = clip }; }
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }

		internal override void Copied()
		{
			var copy = new Dictionary<string, AnimationState>();
			foreach (var s in states) copy[s.Key] = new AnimationState { speed = s.Value.speed, time = s.Value.time, clip = s.Value.clip, playing = s.Value.playing };
			states = copy;
		}

		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }

		public bool Play()
		{
			if (clip == null) return false;
			foreach (var s in states) if (s.Value.clip == clip) return Play(s.Key);
			AddClip(clip, clip.name ?? "default");
			return Play(clip.name ?? "default");
		}

		public bool Play(string name)
		{
			AnimationState state = this[name];
			if (state == null) return false;
			foreach (AnimationState s in states.Values) if (s != state) s.Stop();
			if (!state.playing) state.time = 0;
			state.playing = true;
			return true;
		}

		internal void Step(float dt)
		{
			foreach (AnimationState s in states.Values)
			{
				if (!s.playing) continue;
				s.time += s.speed * dt;
				// Only WrapMode.Default stops a state at the clip's end here. With WrapMode.Once
				// Unity also stops it, but this stub keeps it running.
				if (wrapMode == WrapMode.Default && (s.time > s.clip.length || s.time < 0)) s.Stop();
			}
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop;
		public bool isPlaying;
		float time;
		bool one_shot;

		public void Play() { if (clip == null) return; time = 0; isPlaying = true; }
		public void Stop() { isPlaying = false; }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
		{
			GameObject o = new GameObject("One shot audio");
			o.transform.position = position;
			AudioSource source = o.AddComponent<AudioSource>();
			source.clip = clip;
			source.one_shot = true;
			source.Play();
		}

		internal void Step(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (!loop && time >= clip.length)
			{
				isPlaying = false;
				if (one_shot) Destroy(gameObject);
			}
		}
	}

	public class ParticleSystem : Component
	{
		public float duration = 5;
		public bool loop;
		public bool isPlaying;
		float time;

		public void Play() { time = 0; isPlaying = true; }

		internal void Step(float dt)
		{
			if (!isPlaying) return;
			time += dt;
			if (!loop && time >= duration) isPlaying = false;
		}
	}
}

// Part of the plain stand-in of the Unity engine, written for this project: animations (states whose
// time runs frame by frame), sounds (a line on standard output), particles, renderers, materials and Resources.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum WrapMode { Default, Once, Loop }

	public class AnimationState
	{
		// An enabled state is a playing one.
		public bool enabled { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; }
		public string name { get; set; }
		public float length { get; internal set; }
		public float time { get; set; }

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }
	}

	public class Animation : Behaviour
	{
		List<AnimationState> states = new List<AnimationState>();
		WrapMode defaultWrapMode;

		// A name the scene gave no clip gets a blank clip of one second.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state = states.FirstOrDefault(s => s.name == name);
				if (state == null) {
					state = new AnimationState { name = name, length = 1f, wrapMode = defaultWrapMode };
					states.Add(state);
				}
				return state;
			}
		}

		public WrapMode wrapMode
		{
			get { return defaultWrapMode; }
			set
			{
				defaultWrapMode = value;
				foreach (AnimationState s in states) s.wrapMode = value;
			}
		}

		// Stops the others and plays this one from the start.
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			Stop();
			state.enabled = true;
			return true;
		}

		// Without blending: like Play, but the state already playing keeps its time.
		public void CrossFade(string animation)
		{
			AnimationState state = this[animation];
			foreach (AnimationState s in states)
				if (s != state) Halt(s);
			state.enabled = true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states) Halt(s);
		}

		static void Halt(AnimationState s)
		{
			s.enabled = false;
			s.time = 0f;
		}

		public bool isPlaying { get { return states.Any(s => s.enabled); } }

		// Once (and Default) stop at the end of the clip; Loop keeps playing.
		internal override void EngineUpdate()
		{
			foreach (AnimationState s in states.Where(s => s.enabled).ToArray()) {
				s.time += Time.deltaTime * s.speed;
				if ((s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default) && s.time >= s.length)
					Halt(s);
			}
		}

		internal override void OnCloned()
		{
			states = states.Select(s => s.Copy()).ToList();
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	// Playing prints one line, "sound: <clip name>"; the sound lasts the clip's length.
	public class AudioSource : Behaviour
	{
		bool started;
		float startTime;

		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float volume { get; set; } = 1f;

		public void Play()
		{
			started = true;
			startTime = Time.time;
			Console.WriteLine("sound: " + (clip != null ? clip.name : "(none)"));
		}

		public bool isPlaying
		{
			get { return started && clip != null && (loop || Time.time - startTime < clip.length); }
		}

		public float time { get { return isPlaying ? Time.time - startTime : 0f; } }
	}

	// Nothing to render.
	public class ParticleSystem : Component
	{
		public void Play() { }
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
	}

	public class Renderer : Component
	{
		Material ownMaterial;

		// Each renderer has its own material, made when first read.
		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material { name = name }); }
			set { ownMaterial = value; }
		}

		internal override void OnCloned()
		{
			if (ownMaterial != null)
				ownMaterial = new Material { name = ownMaterial.name, mainTexture = ownMaterial.mainTexture };
		}
	}

	public static class Resources
	{
		// A blank texture named by its path.
		public static Object Load(string path) { return new Texture { name = path }; }
	}
}

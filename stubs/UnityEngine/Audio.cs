// Stand-in for Unity's AudioSource, AudioClip, Animation and AnimationClip: they keep the values set on them and play nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		float vol = 1f;
		public float volume { get => vol; set => vol = Mathf.Clamp01(value); }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Pause() => isPlaying = false;
	}

	public class AnimationClip : Object { }

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public AnimationClip clip { get; set; }
		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
		public bool Play(string animation) => clips.ContainsKey(animation);
	}
}

// Stand-in for Unity's AudioSource, AudioClip, Animation and AnimationClip: they keep the values set on them and play nothing but a clip's events.
using System.Collections;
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
		public void Play() { }
		public void Pause() { }
	}

	// A clip moves nothing; its events send their function to the playing object at their time (Unity's animation events).
	public class AnimationEvent
	{
		public float time;
		public string functionName;
	}

	public class AnimationClip : Object
	{
		public AnimationEvent[] events = new AnimationEvent[0];
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		public AnimationClip clip { get; set; }
		public bool playAutomatically = true;
		int played;
		public void AddClip(AnimationClip clip, string newName) => clips[newName] = clip;
		public bool Play(string animation) => clips.TryGetValue(animation, out var c) && Play(c);

		bool Play(AnimationClip c)
		{
			int id = ++played;
			foreach (var e in c.events) Coroutine.Start(null, Fire(e, id));
			return true;
		}
		IEnumerator Fire(AnimationEvent e, int id)
		{
			yield return new WaitForSeconds(e.time);
			if (id == played && isActiveAndEnabled) gameObject.SendMessage(e.functionName);
		}
		void OnEnable() { if (playAutomatically && clip != null) Play(clip); }
		void OnDisable() => played++;
	}
}

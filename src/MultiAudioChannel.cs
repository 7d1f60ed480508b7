using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Several AudioSources on one object, so overlapping sounds don't cut each other.
/// </summary>
public class MultiAudioChannel : MonoBehaviour {

	List<AudioSource> sources = new List<AudioSource>();

	/// <summary>
	/// The clip goes to a source that isn't playing; a new source is added when all are busy.
	/// </summary>
	public void Play(AudioClip clip, float pitch)
	{
		AudioSource source = sources.Find(s => !s.isPlaying);
		if (source == null)
		{
			source = gameObject.AddComponent<AudioSource>();
			sources.Add(source);
		}
		source.clip = clip;
		source.pitch = pitch;
		source.Play();
	}
}

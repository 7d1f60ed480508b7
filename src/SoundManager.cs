using UnityEngine;

/// <summary>
/// Plays a named clip from Resources/Sounds on an object's MultiAudioChannel.
/// </summary>
public static class SoundManager {

	public static void Play(string name, GameObject source)
	{
		Play(name, source, 1f);
	}

	public static void Play(string name, GameObject source, float pitch)
	{
		MultiAudioChannel channel = source.GetComponent<MultiAudioChannel>();
		if (channel == null)
			channel = source.AddComponent<MultiAudioChannel>();
		channel.Play(Resources.Load<AudioClip>("Sounds/" + name), pitch);
	}
}

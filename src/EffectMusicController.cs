using UnityEngine;

/// <summary>
/// Plays the music and sound effects on the AudioSource of its object.
/// </summary>
public class EffectMusicController : MonoBehaviour
{
	public static EffectMusicController Instance;
	private AudioSource source;

	void Awake()
	{
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		source.clip = clip;
		source.Play();
	}

	public void Stop()
	{
		source.Stop();
	}
}

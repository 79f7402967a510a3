using UnityEngine;

/// <summary>
/// A sound effect: plays the AudioSource beside it at the shared sound volume.
/// </summary>
public class MSound : MonoBehaviour {
	public static float volume = 1;

	public void play () {
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		source.Play();
	}

	public void stop () {
		GetComponent<AudioSource>().Stop();
	}
}

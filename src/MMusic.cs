using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Background music: plays the AudioSource beside it at the shared music volume.
/// </summary>
public class MMusic : MonoBehaviour {
	public static float volume = 1;
	static List<MMusic> playing = new List<MMusic>();

	void Awake () {
		playing.Add(this);
	}

	void Start () {
		AudioSource source = GetComponent<AudioSource>();
		source.volume = volume;
		source.Play();
	}

	void OnDestroy () {
		playing.Remove(this);
	}

	/// <summary>
	/// Stops the music of every live MMusic.
	/// </summary>
	public static void stopAll () {
		foreach (MMusic music in playing) {
			if (music) music.GetComponent<AudioSource>().Stop();
		}
	}
}

// Stand-in for the Unity engine's assets and audio (Resources, TextAsset, AudioClip, AudioSource).
// Resources are read from the Resources folder beside the program; there is no sound device:
// AudioSource.Play prints one line naming the clip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}

		/// <summary>The length of a WAV file: its data chunk over its byte rate.</summary>
		internal static AudioClip FromWav(string name, byte[] wav)
		{
			int byteRate = BitConverter.ToInt32(wav, 28);
			for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4))
				if (wav[i] == 'd' && wav[i + 1] == 'a' && wav[i + 2] == 't' && wav[i + 3] == 'a')
					return new AudioClip { name = name, length = (float)BitConverter.ToInt32(wav, i + 4) / byteRate };
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		float startedAt = float.NegativeInfinity;

		/// <summary>True for the clip's length in game time after Play.</summary>
		public bool isPlaying { get { return clip != null && Time.time < startedAt + clip.length; } }

		public void Play()
		{
			if (clip == null) return;
			startedAt = Time.time;
			Console.WriteLine("[sound] " + clip.name);
		}

		public void Stop() { startedAt = float.NegativeInfinity; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static readonly string folder = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		/// <summary>.xml or .txt gives a TextAsset, .png a Sprite, .wav an AudioClip; missing: null.</summary>
		public static Object Load(string path)
		{
			if (loaded.TryGetValue(path, out Object cached)) return cached;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == Path.GetFileName(path)) : null;
			if (file == null) return null;
			string name = Path.GetFileNameWithoutExtension(file);
			Object asset = null;
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".xml":
				case ".txt": asset = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
				case ".png":
					Texture2D tex = Texture2D.DecodePNG(File.ReadAllBytes(file));
					tex.name = name;
					asset = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f)); break;
				case ".wav": asset = AudioClip.FromWav(name, File.ReadAllBytes(file)); break;
			}
			return loaded[path] = asset;
		}
	}
}

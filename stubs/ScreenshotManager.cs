// Replacement for the gallery plug-in ScreenshotManager: SaveExisting writes <fileName>.png into
// the screenshots folder instead of the device's photo gallery.
using System;
using System.Collections;
using System.IO;

public static class ScreenshotManager
{
	static readonly string folder = "screenshots";

	public static IEnumerator SaveExisting(byte[] bytes, string fileName, bool notify)
	{
		Directory.CreateDirectory(folder);
		string path = Path.Combine(folder, fileName + ".png");
		File.WriteAllBytes(path, bytes);
		Console.WriteLine("[screenshot] " + path);
		yield break;
	}
}

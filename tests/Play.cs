using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the example afresh for each test and keeps what it prints.</summary>
public abstract class Play : IDisposable
{
	readonly TextWriter console = Console.Out;
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Console.SetOut(output);
		UnityEngine.Random.InitState(7);
		Host.Start();
	}

	public void Dispose() { Console.SetOut(console); }

	protected static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }

	protected static void Click(string name) { Host.Down(name); Host.Up(); }

	/// <summary>Presses the tool button, rubs the 1 x 1 layer at (x, y) with the brush that sits at the pointer plus correction, and lets go.</summary>
	protected static void Rub(string button, float x, float y, float cx, float cy)
	{
		Host.Down(button);
		for (int row = 0; row <= 6; row++)
			foreach (float dx in row % 2 == 0 ? new[] { -0.7f, 0.7f } : new[] { 0.7f, -0.7f })
				Host.Move(x + dx - cx, y - 0.6f + row * 0.2f - cy);
		Host.Up();
	}

	/// <summary>The path of the one picture saved so far.</summary>
	protected string Saved()
	{
		return output.ToString().Split('\n').Single(l => l.StartsWith("[screenshot] ")).Substring(13).Trim();
	}

	protected int Count(string line)
	{
		int n = 0;
		foreach (string l in output.ToString().Split('\n')) if (l.TrimEnd() == line) n++;
		return n;
	}
}

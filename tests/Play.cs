using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example's app in MainMenu, with its output captured. A test fails when a
/// script threw an exception, which the engine prints and goes on.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter output = new StringWriter();

	protected Play()
	{
		Engine.Out = output;
		Scenes.Start();
		Engine.Step();
	}

	public void Dispose()
	{
		Assert.DoesNotContain("exception in ", Output);
	}

	protected string Output => output.ToString();
	protected static string Level => Application.loadedLevelName;

	protected static void Run(params string[] lines)
	{
		foreach (string line in lines) Commands.Run(line);
	}

	/// <summary>A component of the object of that name, active or not.</summary>
	protected static T Get<T>(string name)
	{
		return Engine.Objects.First(o => o.name == name).GetComponent<T>();
	}

	/// <summary>Loads the level and runs its first frame.</summary>
	protected static void Open(string level)
	{
		Application.LoadLevel(level);
		Engine.Step(2);
	}

	protected static void StepUntil(Func<bool> condition, int frames = 3000)
	{
		for (int i = 0; i < frames && !condition(); i++) Engine.Step();
		Assert.True(condition());
	}
}

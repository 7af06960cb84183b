// Plays the game through the example's host, as a user would, and keeps what it printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Game
{
	readonly StringWriter output = new StringWriter();

	protected Game()
	{
		Console.SetOut(output);
		Player.Start();
	}

	/// <summary>Runs the commands and returns what the game printed meanwhile.</summary>
	protected string Play(params string[] commands)
	{
		output.GetStringBuilder().Clear();
		foreach (string command in commands) Player.Do(command);
		return output.ToString();
	}

	protected static T Find<T>() => UnityEngine.Object.FindObjectsOfType<T>().First();

	/// <summary>Plays from the menu into the level, whose scripts start in the next frame.</summary>
	protected void ToLevel() => Play("click 920 630", "wait 3");

	/// <summary>Into the level and through its start, until the runner is freed.</summary>
	protected controller ToRun()
	{
		ToLevel();
		Play("wait 6.02");
		return Find<controller>();
	}

	/// <summary>Loads the level again until the start screen shows a mission that the test wants.</summary>
	protected controller Mission(Func<string, bool> wanted)
	{
		do {
			Application.LoadLevel(1);
			Play("wait 0.04");
		} while (!Engine.drawn.Any(wanted));
		return Find<controller>();
	}
}

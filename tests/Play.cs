using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in is one world per process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: its own save folder, and the game launched from the loader scene as the example
/// does it, with the phone's commands. A script that throws fails the test.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly string folder = Path.Combine(Path.GetTempPath(), "orbit-tests", Guid.NewGuid().ToString("N"));

	protected static Overseer game { get { return Overseer.overseer; } }

	/// <summary>
	/// With a saved player state, as a later launch finds it.
	/// </summary>
	protected void Launch(PlayerState saved = null)
	{
		Host.quiet = true;
		GoogleAnalyticsV3.events.Clear();
		Advertisement.ready = true;
		Advertisement.nextResult = ShowResult.Finished;
		UnityEngine.Random.InitState(1);
		Directory.CreateDirectory(folder);
		Host.saveFolder = folder;
		if (saved != null)
		{
			ES2Init.Init();
			ES2.Save(saved, "pSt.hurr");
		}
		Phone.Start(folder);
		Phone.Wait(0.5f);
	}

	/// <summary>
	/// A later game: Play, and the first crate falls onto the ship, which stands still.
	/// </summary>
	protected void PlayWithWeapon(PlayerState saved = null)
	{
		Launch(saved ?? new PlayerState { tutorialFinished = true });
		Phone.Tap("Play");
		Phone.Wait(2);
		Assert.NotNull(game.weaponManager.currentWeapon);
	}

	protected static string Run(params string[] commands)
	{
		return string.Join("\n", commands.Select(Phone.Execute));
	}

	protected static bool Logged(string line) { return Host.log.Any(l => l.Contains(line)); }

	public void Dispose()
	{
		string errors = string.Join("\n", Host.errors);
		Host.Reset(Path.Combine(Path.GetTempPath(), "orbit-tests", "idle"));
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
		Assert.True(errors == "", errors);
	}
}

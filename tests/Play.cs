using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static state: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the example as its user does: a new start in the menu, then typed commands.
/// </summary>
public abstract class Play {

	protected Play () {
		Program.Start();
	}

	protected static void Run (params string[] lines) {
		foreach (string line in lines) Program.Command(line);
	}

	protected static GameObject Find (string name) {
		return GameObject.Find(name);
	}

	protected static T Get<T> (string name) {
		return Find(name).GetComponent<T>();
	}

	protected static int Count (string name) {
		return Engine.objects.Count(o => o.name == name && o.activeInHierarchy);
	}

	/// <summary>
	/// What the example printed while the commands ran.
	/// </summary>
	protected static string Said (params string[] lines) {
		TextWriter console = Console.Out;
		StringWriter said = new StringWriter();
		Console.SetOut(said);
		try {
			Run(lines);
		} finally {
			Console.SetOut(console);
		}
		return said.ToString();
	}

	/// <summary>
	/// Loads the level from the menu with the given house and mouse.
	/// </summary>
	protected static void Level (int house = 0, int mouse = 0) {
		for (int i = 0; i < house; i++) Run("Select SwitchRightchild");
		Run("Select SwitchRightParent");
		for (int i = 0; i < mouse; i++) Run("Select SwitchRightchild");
		Run("Select Load", "wait 1.3");
	}
}

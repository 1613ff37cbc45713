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

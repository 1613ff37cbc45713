using UnityEngine;
using System.Collections.Generic;

public class TeleportsController : MonoBehaviour {

	/// <summary>
	/// Static, so entries from earlier scenes stay in the list after a scene change.
	/// </summary>
	public static List<Teleport> teleports = new List<Teleport>();

	public static Teleport GetRandomTeleport(){
		// Throws when no teleport has registered.
		return teleports[Random.Range(0, teleports.Count)];
	}

}

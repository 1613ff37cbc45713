using UnityEngine;
using System.Collections.Generic;

public class TeleportsController : MonoBehaviour {

	/// <summary>
	/// Static; a teleport leaves it when it is destroyed, so only the loaded scene's teleports stay.
	/// </summary>
	public static List<Teleport> teleports = new List<Teleport>();

	public static Teleport GetRandomTeleport(){
		// Throws when no teleport has registered.
		return teleports[Random.Range(0, teleports.Count)];
	}

}

/*
 * A teleport pad that registers in TeleportsController's shared list. When the player touches it,
 * the player moves to the exit point of a random registered teleport, possibly this one. The
 * destination is then briefly locked so the player is not teleported again on arrival.
 */
using UnityEngine;

public class Teleport : MonoBehaviour {

	public Transform exitPoint;
	public bool canEnter = true;
	public float reactivateTimer = 0.1f;
	float activatorTimer;

	void Awake(){
		TeleportsController.teleports.Add(this);
		// Requires a Renderer on exitPoint; the marker is hidden at runtime.
		exitPoint.GetComponent<Renderer>().enabled = false;
	}
	
	void OnDestroy(){
		TeleportsController.teleports.Remove(this);
	}

	// Update is called once per frame
	void Update () {
		UpdateActivator ();
	}

	void UpdateActivator(){
		if (!canEnter) {
			activatorTimer += Time.deltaTime;

			// With the default 0.1 s, the destination accepts the player again after about 0.1 s.
			if(activatorTimer >= reactivateTimer){
				canEnter = true;
				activatorTimer = 0;
			}
		}
	}

	void OnTriggerEnter(Collider col){
		if (col.CompareTag ("Player") && canEnter) {
			Teleport teleport = TeleportsController.GetRandomTeleport();
			col.transform.position = teleport.exitPoint.position;
			col.transform.rotation = teleport.exitPoint.rotation;
			teleport.canEnter  = false;
		}
	}
}

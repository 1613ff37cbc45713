/*
 * Respawns an item model after a delay. SetTimer starts the countdown, and Update reactivates
 * itemModel once respawnTimer reaches zero or below.
 */
using UnityEngine;

public class PickUpItemsSpawn : MonoBehaviour {

	public GameObject itemModel;
	public float timeToRespawn;
	public float respawnTimer;
	public bool isSpawn;

	// Use this for initialization
	void Start () {
		isSpawn = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isSpawn)
			UpdateTimer();
	}

	void UpdateTimer(){
		// The model reappears on the first frame after the timer drops to zero or below.
		if(respawnTimer > 0f){
			respawnTimer -= Time.deltaTime;
		}else{
			isSpawn = true;
			itemModel.SetActive(true);
		}

	}

	public void SetTimer(){
		respawnTimer = timeToRespawn;
		isSpawn = false;
	}
}

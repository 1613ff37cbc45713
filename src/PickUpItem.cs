/*
 * A collectible that shows the model matching the current house and, on first contact with the
 * player, hides itself and credits BroGame.
 */
using UnityEngine;

public class PickUpItem : MonoBehaviour {

	BroGame GS;
	public bool isFound;
	public GameObject SR;
	public GameObject[] items;

	// Use this for initialization
	void Start () {
		GS = BroGame.Instance;
		// houseNumber indexes items, so each pickup needs one variant per house.
		items[GS.houseNumber].SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(!isFound){
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player" && !isFound){
			// isFound and the deactivation stop a second trigger from counting twice.
			isFound = true;
			gameObject.SetActive(false);
			GS.IncraseCountPickUpItems();
			SoundPlayer.Instance.PlaySound(GS.pickUpItemSound);
		}
	}
}

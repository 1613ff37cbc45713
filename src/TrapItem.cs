/*
 * A trap that, on first contact with the player, takes 20 HP from its HorseController, plays a
 * sound and disappears.
 */
using UnityEngine;

public class TrapItem : MonoBehaviour {

	BroGame GS;
	public bool isFound;
	public GameObject SR;
	public AudioClip trap;

	// Use this for initialization
	void Start () {
		GS = BroGame.Instance;
	}
	
	// Update is called once per frame
	void Update () {
		if(!isFound){
		}
	}

	void OnTriggerEnter(Collider col){
		if(col.gameObject.tag == "Player" && !isFound){
			col.GetComponent<HorseController>().HP -= 20f;
			SoundPlayer.Instance.PlaySound(trap);
			isFound = true;
			gameObject.SetActive(false);
			// Traps also raise the pickup count and currency, so with both traps and items they
			// count toward maxItems.
			GS.IncraseCountPickUpItems();
		}
	}
}

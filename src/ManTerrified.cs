/*
 * Makes a walking character panic for 10 seconds when EnterMouse is called: its NavMeshAgent stops
 * and the terrified model replaces the walking one until Update's countdown restores them.
 */
using UnityEngine;

public class ManTerrified : MonoBehaviour {

	public bool scare;
	public float scareTimer;
	public GameObject terrified;
	public GameObject walking;
	public AudioClip scream;

	// Use this for initialization
	void Start () {
	}

	public void EnterMouse(){
		// A new scare is refused while one is active or its timer is still positive.
		if(scareTimer <= 0f && !scare){
			scare = true;
			scareTimer = 10f;

			GetComponent<UnityEngine.AI.NavMeshAgent>().Stop();
			terrified.SetActive(true);
			walking.SetActive(false);
			SoundPlayer.Instance.PlaySound(scream);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(scare){
			scareTimer -= Time.deltaTime;

			if(scareTimer <= 0f){
				scare = false;
				GetComponent<UnityEngine.AI.NavMeshAgent>().Resume();
				terrified.SetActive(false);
				walking.SetActive(true);
			}
		}
	}
}

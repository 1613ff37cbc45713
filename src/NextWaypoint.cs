using UnityEngine;

public class NextWaypoint : MonoBehaviour {

	public GameObject next;

	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Each waypoint hands an entering "Man" on to the next, forming a patrol chain.
	/// </summary>
	public void OnTriggerEnter(Collider other){
		if(other.tag == "Man"){
			other.GetComponent<UnityStandardAssets.Characters.ThirdPerson.AICharacterControl>().target = next.transform;
		}
	}

	// Update is called once per frame
	void Update () {
	}
}

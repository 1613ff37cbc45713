using UnityEngine;

/// <summary>
/// The player's mouse: its health, and the model of the chosen mouse (one per mouse, in mouse order).
/// </summary>
public class HorseController : MonoBehaviour {

	public static HorseController Instance;
	public float HP = 100f;
	public GameObject[] models;

	void Awake(){
		Instance = this;
	}

	public void SetAnimatorByIndex(int index){
		for(int i = 0; i < models.Length; i++){
			models[i].SetActive(i == index);
		}
	}
}

/*
 * Drives a staged selection screen in which each stage browses its own slice [minIndex, maxIndex]
 * of the shared items array. Load moves to the next stage and, after the last stage, starts
 * BroGame with the picks. The select, game and end-game containers are shown one at a time.
 */
using UnityEngine;

public class BroSelect : MonoBehaviour {

	public static BroSelect Instance;

	public GameObject selectContainer;
	public GameObject gameContainer;
	public GameObject endGameContainer;
	public GameObject[] items;

	public int[] levelIndex; 
	public int[] maxIndex; 
	public int[] minIndex; 
	public int[] prevIndex; 
	public int stage;
	public GameObject[] stages;

	void Awake(){
		Instance = this;
		items[0].SetActive(true);
	}

	// Use this for initialization
	void Start () {
		ChangeStage(0);
		ShowSelect();
	}

	public void SwitchLeft(){
		// Wraps from minIndex to maxIndex; only the previous and new items change visibility.
		prevIndex[stage] = levelIndex[stage];
		if(levelIndex[stage] == minIndex[stage]){
			levelIndex[stage] = maxIndex[stage];
		}else{
			levelIndex[stage] -= 1;
		}
		
		items[prevIndex[stage]].SetActive(false);
		items[levelIndex[stage]].SetActive(true);

		GameSettings.selectedGameItem = levelIndex[stage];
	}
	
	public void SwitchRight(){
		prevIndex[stage] = levelIndex[stage];
		if(levelIndex[stage] == maxIndex[stage]){
			levelIndex[stage] = minIndex[stage];
		}else{
			levelIndex[stage] += 1;
		}

		items[prevIndex[stage]].SetActive(false);
		items[levelIndex[stage]].SetActive(true);

		GameSettings.selectedGameItem = levelIndex[stage];
	}
	

	public void ShowSelect(){
		selectContainer.SetActive(true);
		gameContainer.SetActive(false);
		endGameContainer.SetActive(false);
	}
	
	public void CloseSelect(){
		selectContainer.SetActive(false);
		gameContainer.SetActive(true);
		endGameContainer.SetActive(false);
	}

	public void ChangeStage(int _stage){
		foreach(GameObject go in stages){
			go.SetActive(false);
		}

		stage = _stage;
		// Entering a stage always resets its pick to the first item of its slice.
		levelIndex[stage] = minIndex[stage];

		foreach(GameObject go in items){
			go.SetActive(false);
		}
		items[levelIndex[stage]].SetActive(true);

		stages[stage].SetActive(true);
	}

	public void Load(){
		if(stage < stages.Length - 1){
			ChangeStage(stage + 1);
		}else{
			// The mouse index is made relative to its slice: with minIndex[1] 3 and levelIndex[1]
			// 5, the mouse is 2.
			BroGame.Instance.Open(levelIndex[0], levelIndex[1] - minIndex[1]);
			CloseSelect();
		}
	}

	public void Close(){
		ShowSelect();
	}

	public void ShowEndGame(){
		selectContainer.SetActive(false);
		gameContainer.SetActive(false);
		endGameContainer.SetActive(true);
	}

	public void BtnMenuSelect(){
		// On the first stage, going back leaves to the "menu" scene; otherwise it steps back one
		// stage.
		if(Instance.stage == 0){
			UnityEngine.SceneManagement.SceneManager.LoadScene("menu");
		}else{
			Instance.ChangeStage(stage - 1);
		}
	}
}

/*
 * Runs one timed round of the game as a scene-wide singleton. Open places the player in the chosen
 * house and starts the clock, and Update counts elapsed time up every frame. Pickups and traps
 * call IncraseCountPickUpItems, and reaching maxItems ends the round through GameOver, which
 * pauses time and saves the best time. The house and mouse choice arrive through the static
 * selectIndexes, which is filled before this scene loads. Time.timeScale is 0 except between Open
 * and Close or GameOver.
 */
using UnityEngine;

public class BroGame : MonoBehaviour {

	public static BroGame Instance;
	public GameObject player;
	public GameObject[] scene3D;
	public GameObject[] mouseSpawn;
	public int maxItems;
	public UnityEngine.UI.Image joy;
	public int countPickUpItems;

	public int mouseNumber;
	public int houseNumber;

	public UILabel scoreUI;
	public UILabel endScoreUI;

	public AudioClip pickUpItemSound;
	public AudioClip endSound;
	public AudioClip[] bckMusic;

	public UILabel timerLabel;
	public float timeToGameOver;
	float timeInSeconds;
	int seconds;
	int minutes;
	int bestscore;

	public GameObject controlsUI;

	public bool isStart;

	void Awake(){
		Instance = this;
		// Everything stays frozen until Open sets the time scale back to 1.
		Time.timeScale = 0f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	// Use this for initialization
	void Start () {
		// Default 3599 formats as 3599/60 = 59 and 3599%60 = 59, shown as "59:59".
		bestscore = PlayerPrefs.GetInt("BestScore", 3599);
		countPickUpItems = 0;
		SoundPlayer.Instance.PlayLoopSound(bckMusic[Random.Range(0, bckMusic.Length)], 0, string.Empty);
		timeInSeconds = timeToGameOver;
		controlsUI.SetActive(false);
		// Both entries 0 and 1 are read, so a non-empty array needs at least two items.
		if(selectIndexes != null && selectIndexes.Length > 0){
			Open(selectIndexes[0], selectIndexes[1]);
		}else{
			Open(0,0);
		}
	}

	// Update is called once per frame
	void Update () {
		if(isStart){
			UpdateTimeUp();
			UpdateUI();

			// GameOver clears isStart, so this fires once per round.
			if(countPickUpItems == maxItems){
				GameOver();
			}
		}
	}

	public static int[] selectIndexes;

	void UpdateTimeUp(){
		// Counts up from timeToGameOver. For example, 125.7 s gives minutes 2 and seconds 5, shown
		// as "02:05".
		timeInSeconds += Time.deltaTime;
		
		seconds = (int) (timeInSeconds % 60);
		minutes = (int) (timeInSeconds / 60);

		timerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	void UpdateTimeDown(){
		if(timeInSeconds > 0){
			timeInSeconds -= Time.deltaTime;
		}else{
			GameOver();
		}
		
		seconds = (int) (timeInSeconds % 60);
		minutes = (int) (timeInSeconds / 60);
		
		timerLabel.text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	void UpdateUI(){
		scoreUI.text = countPickUpItems.ToString()+"/"+maxItems.ToString();
		endScoreUI.text = "You Time: "+string.Format("{0:00}:{1:00}", minutes, seconds);
	}

	public void IncraseCountPickUpItems(){
		countPickUpItems += 1;

		// The reward grows with the mouse index: mouseNumber 2 adds 30.
		RewardedVideoController.Instance.AddCurrency(10 * (mouseNumber + 1), -1);
		RewardedVideoController.Instance.SaveCurrency();
	}

	/// <summary>
	/// indexHouse picks both the spawn point and the 3D scene, so mouseSpawn and scene3D must line
	/// up by index.
	/// </summary>
	public void Open(int indexHouse, int indexMouse){
		player.transform.position = mouseSpawn[indexHouse].transform.position;
		scene3D[indexHouse].SetActive(true);
		player.SetActive(true);
		mouseNumber = indexMouse;
		houseNumber = indexHouse;
		HorseController.Instance.SetAnimatorByIndex(indexMouse);
		controlsUI.SetActive(true);
		isStart = true;
		Time.timeScale = 1f;
	}

	public void Close(){
		player.SetActive(false);
		scene3D[houseNumber].SetActive(false);
		controlsUI.SetActive(false);
		isStart = false;
		Time.timeScale = 0f;
	}

	public void GameOver(){
		SoundPlayer.Instance.StopLoopSound();
		SoundPlayer.Instance.PlaySound(endSound);
		SaveRecords();
		controlsUI.SetActive(false);
		BroSelect.Instance.ShowEndGame();
		isStart = false;
		Time.timeScale = 0f;
	}

	public void SaveRecords(){
		// A lower time is better. bestscore is read once in Start, so several rounds in one scene
		// compare against the value loaded at that point.
		if(timeInSeconds <= bestscore){
			PlayerPrefs.SetInt("BestScore", (int)timeInSeconds);
		}
	}
}

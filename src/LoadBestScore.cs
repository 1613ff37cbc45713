/*
 * Reads the stored best time in seconds and shows it as mm:ss; for example, 95 gives "01:35".
 */
using UnityEngine;

public class LoadBestScore : MonoBehaviour {

	public UILabel bestScore;

	int timeInSeconds;
	int minutes;
	int seconds;

	// Use this for initialization
	void Start () {
		timeInSeconds = PlayerPrefs.GetInt("BestScore", 3599);

		seconds = timeInSeconds % 60;
		minutes = timeInSeconds / 60;

		bestScore.text = string.Format("{0:00}:{1:00}", minutes, seconds);
	}
}

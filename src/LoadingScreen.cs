/*
 * Shows a loading overlay while a level is loading and animates the label with dots. Update
 * watches Application.isLoadingLevel to toggle Show and Hide. LabelUpdate runs as a
 * self-restarting coroutine, and Hide stops it and resets the label.
 */
using UnityEngine;
using System.Collections;

public class LoadingScreen : MonoBehaviour {
	
	public static LoadingScreen Instance;

	public bool dontDestroy;
	public GameObject loadingScreen;
	public UILabel loadingLabel;
	public bool  isShown;

	public string labelPerfix = "Loading";
	public float labelUpdateTime = 1f;
	float labelUpdateTimer;
	
	int currentPoints;
	int maxPoints = 3;
	
	void Awake(){
		// The object is marked persistent before the duplicate check, so an extra copy is
		// destroyed.
		if(dontDestroy){
			DontDestroyOnLoad(gameObject);
			
			if(Instance != null){
				Destroy(gameObject);
			}else{
				Instance = this;
			}
		}else{
			Instance = this;
		}
		
		loadingScreen.SetActive(false);
		loadingLabel.text = labelPerfix;
	}

	void Update () {
		if (Application.isLoadingLevel && !isShown) {
			Show();
		} else if (!Application.isLoadingLevel && isShown){
			Hide();
		}
	}

	public void Show(){
		loadingScreen.SetActive(true);
		isShown = true;
		loadingLabel.text = labelPerfix;
	}

	public void Hide(){
		loadingScreen.SetActive(false);
		isShown = false;
		labelUpdateTimer = 0f;
		loadingLabel.text = labelPerfix;
		currentPoints = 0;
		StopCoroutine("LabelUpdate");
	}

	//Update label coroutine
	public IEnumerator LabelUpdate(){

		// Realtime waiting keeps the animation running while Time.timeScale is 0.
		yield return new WaitForSecondsRealtime(labelUpdateTime);

		currentPoints ++;
			
		// The label cycles through "Loading", ".", "..", "..." and back: the fourth tick (4 > 3)
		// resets it.
		if(currentPoints > maxPoints){
				currentPoints = 0;
				loadingLabel.text = labelPerfix;
		}else{
				loadingLabel.text += ".";
		}

		// Restarting by name lets StopCoroutine("LabelUpdate") in Hide find this chain.
		StartCoroutine("LabelUpdate");
	}
}

/*
 * Holds settings in a singleton that, with dontDestroy, survives scene loads; any later copy
 * destroys itself. selectedGameItem is static and shared by all users.
 */
using UnityEngine;

public class GameSettings : MonoBehaviour {

	public bool dontDestroy = true;
	public static GameSettings Instance = null;

	public ControlsType controlsType;

	public static int selectedGameItem;
	
	// Pref Names
	public string totalDistancePrefName = "TotalDistance";
	public string currentDistancePrefName = "CurrentDistance";
	
	private void Awake()
	{
		if (dontDestroy)
		{
			// A duplicate is destroyed at the end of the frame, and still falls through to reset
			// selectedGameItem below.
			if(Instance != null)
			{
				Destroy (gameObject);
			}
			else
			{
				Instance = this;
				DontDestroyOnLoad(this);
			}
		}
		else
		{
			Instance = this;
		}
		
		selectedGameItem = 0;
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void ReloadNormalBanner()
	{
	
	}
	
	public void ShowInterstitialBanner()
	{
		
	}

	public void SaveToLeaderBoard()
	{
	}
}

using UnityEngine;

/// <summary>
/// Holds the player's coins, loaded at start and saved on request.
/// </summary>
public class RewardedVideoController : MonoBehaviour {

	public static RewardedVideoController Instance;
	public int currency;
	public string currencyPrefName = "Currency";

	void Awake(){
		Instance = this;
		currency = PlayerPrefs.GetInt(currencyPrefName, 0);
	}

	/// <summary>
	/// videoIndex is the rewarded video that paid the coins, -1 when none did.
	/// </summary>
	public void AddCurrency(int amount, int videoIndex){
		currency += amount;
	}

	public void SaveCurrency(){
		PlayerPrefs.SetInt(currencyPrefName, currency);
	}
}

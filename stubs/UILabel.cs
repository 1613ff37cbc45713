// Stand-in for NGUI's UILabel: the text that the game's labels show.
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text = "";
}

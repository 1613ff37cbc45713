// Stand-in for Standard Assets' AICharacterControl: holds the target that the character walks to.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson {
	public class AICharacterControl : MonoBehaviour {
		public Transform target;
	}
}

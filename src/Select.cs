/*
 * Runs a menu of LevelItem carousels. The parent carousel chooses which LevelItem's container is
 * visible, and the child carousel chooses an entry within it. Load collects every LevelItem's
 * current child index into BroGame.selectIndexes, a static field that outlives the scene change,
 * then loads the game scene asynchronously. isHelp and isSelect tell the show methods whether
 * helpContainer and selectItemContainer may be touched.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Select : MonoBehaviour {

	public static Select Instance;
	public bool isHelp, isSelect;
	public GameObject gameContainer, helpContainer, selectItemContainer, endGameContainer;
	public GameObject JoyStick;

	public LevelItem[] menuItems;
	public int menuIndex, maxMenuIndex, prevMenuIndex;

	void Awake(){
		Instance = this;
		// Init must run first so that maxChildrenIndex is set before any switching.
		InitLevelItems();
		foreach(LevelItem lvl in menuItems){
			lvl.childrenItems[0].SetActive(true);
		}

		if(gameContainer != null){
			gameContainer.SetActive(false);
		}
		if(selectItemContainer){
			selectItemContainer.SetActive(true);
		}

		menuItems[0].parentContainer.SetActive(true);
	}

	// Use this for initialization
	public void Start () {
		ShowSelectContainer ();
	}

	public void InitLevelItems(){
		if (menuItems.Length > 0) {
			maxMenuIndex = menuItems.Length - 1;
			foreach(LevelItem lvl in menuItems){
				lvl.Init();
			}
		}
	}
	
	public void SwitchLeftParent(){
		// In the category case, item 0 is the category picker, and its child index chooses which
		// later item the right arrow opens.
		if(!menuItems[0].isCategory){
			prevMenuIndex = menuIndex;
			if(menuIndex == 0){
				menuIndex = maxMenuIndex;
			}else{
				menuIndex -= 1;
			}
			
			menuItems[menuIndex].parentContainer.SetActive(true);
			menuItems[prevMenuIndex].parentContainer.SetActive(false);
		}else{
			menuIndex = 0;
			menuItems[0].parentContainer.SetActive(true);
			// Hides the container that SwitchRightParent opened for the current category.
			menuItems[menuItems[0].childrenIndex+1].parentContainer.SetActive(false);
		}
	}
	
	public void SwitchRightParent(){
		if(!menuItems[0].isCategory){
			prevMenuIndex = menuIndex;
			if(menuIndex == maxMenuIndex){
				menuIndex = 0;
			}else{
				menuIndex += 1;
			}
			
			menuItems[menuIndex].parentContainer.SetActive(true);
			menuItems[prevMenuIndex].parentContainer.SetActive(false);
		}else{
			// For example, category child 1 opens menuItems[2].
			menuIndex = menuItems[0].childrenIndex+1;
			menuItems[menuIndex].parentContainer.SetActive(true);
			menuItems[0].parentContainer.SetActive(false);
		}
	}

	public void SwitchLeftChild(){
		menuItems[menuIndex].SwitchLeft();
	}
	
	public void SwitchRightchild(){
		menuItems[menuIndex].SwitchRight();
	}

	public void ShowHelpContainer(){
		if(gameContainer){
			gameContainer.SetActive (false);
		}
		if(helpContainer){
			helpContainer.SetActive (true);
		}
		if(isSelect){
			selectItemContainer.SetActive(false);
		}
	}

	public void ShowSelectContainer(){
		if (gameContainer) {
			gameContainer.SetActive (false);
		}
		if (selectItemContainer) {
			selectItemContainer.SetActive (true);
		}
		if(isHelp){
			helpContainer.SetActive (false);
		}
	}

	public void ShowGameContainer(){
		if (gameContainer) {
			gameContainer.SetActive (true);
		}
		if(isHelp){
			helpContainer.SetActive (false);
		}
		if(isSelect){
			selectItemContainer.SetActive(false);
		}
	}

	public void ShowGameOver(){
		if (gameContainer) {
			gameContainer.SetActive (false);
		}
		if (endGameContainer) {
			endGameContainer.SetActive (true);
		}
	}
	
	public void Load(){
		BroGame.selectIndexes = GatherIndexes();
		// Build index 2 is the first game scene; entry 0 of the gathered indexes offsets it, and
		// BroGame also uses entry 0 as the house.
		StartCoroutine(LoadNewLevel(2+BroGame.selectIndexes[0]));

		ShowGameContainer ();

		if(JoyStick){
			JoyStick.SetActive(true);
		}
	}

	int[] GatherIndexes(){
		List<int> indexes = new List<int>();

		foreach(LevelItem lvl in menuItems){
			// Order follows menuItems, so BroGame reads entry 0 as the house and entry 1 as the
			// mouse.
			indexes.Add(lvl.childrenIndex);
		}

		return indexes.ToArray();
	}
	
	IEnumerator LoadNewLevel(int index) {
		AsyncOperation async = UnityEngine.SceneManagement.SceneManager.LoadSceneAsync(index);
		// The load is already started; the loading screen only adds the label animation and the
		// wait.
		if(LoadingScreen.Instance){
			StartCoroutine(LoadingScreen.Instance.LabelUpdate());
			yield return async;
		}
	}
}

[System.Serializable]
public class LevelItem{
	public bool isCategory;
	public GameObject parentContainer;
	public GameObject[] childrenItems;
	public int childrenIndex, maxChildrenIndex, prevChildrenIndex;
	
	public void Init(){
		maxChildrenIndex = childrenItems.Length-1;
	}
	
	public void	SwitchLeft(){
		prevChildrenIndex = childrenIndex;
		// Wraps: from 0 it goes to the last child.
		if(childrenIndex == 0){
			childrenIndex = maxChildrenIndex;
		}else{
			childrenIndex -= 1;
		}
		
		childrenItems[prevChildrenIndex].SetActive(false);
		childrenItems[childrenIndex].SetActive(true);
	}
	
	public void SwitchRight(){
		prevChildrenIndex = childrenIndex;
		if(childrenIndex == maxChildrenIndex){
			childrenIndex = 0;
		}else{
			childrenIndex += 1;
		}
		
		childrenItems[prevChildrenIndex].SetActive(false);
		childrenItems[childrenIndex].SetActive(true);
	}
}

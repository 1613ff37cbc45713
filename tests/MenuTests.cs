/*
 * Each xUnit fact starts fresh in the menu through Play's constructor, sends typed commands with
 * Run, then checks which named objects Find reports. Together they cover the house and mouse
 * selector, switching menu containers, loading a level with its loading screen, singletons that
 * outlive loads, the best time, the controls choice and the store link.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : Play {

	[Fact]
	public void LevelChoiceWrapsAroundAndSwitchesContainers () {
		// The test expects one left step from the starting house to show House1 and hide House0.
		Run("Select SwitchLeftChild");
		Assert.True(Find("House1"));
		Assert.False(Find("House0"));
		// Parent switches move between the house and mouse choices, so House0 disappears while
		// Mouse0 shows.
		Run("Select SwitchRightchild", "Select SwitchLeftParent");
		Assert.True(Find("House0") == null && Find("Mouse0"));
		Run("Select SwitchRightParent", "Select ShowHelpContainer");
		Assert.True(Find("Help") && !Find("SelectItems"));
		Run("Select ShowSelectContainer");
		Assert.True(Find("House0") && !Find("Help"));
		Run("Select ShowGameOver");
		Assert.True(Find("GameOver") && !Find("GameContainer"));
	}

	[Fact]
	public void ACategoryFirstTogglesBetweenItselfAndItsChoice () {
		// With the first item marked as a category, a right then a left parent switch is expected
		// to move menuIndex from 0 to 1 and back.
		Select.Instance.menuItems[0].isCategory = true;
		Run("Select SwitchRightParent");
		Assert.Equal(1, Select.Instance.menuIndex);
		Assert.True(Find("Mouse0") && !Find("House0"));
		Run("Select SwitchLeftParent");
		Assert.Equal(0, Select.Instance.menuIndex);
		Assert.True(Find("House0") && !Find("Mouse0"));
	}

	[Fact]
	public void LoadOpensTheChosenHouseAndMouse () {
		// A house step, a switch to mice, a mouse step and Load give the indexes {1, 1}; the level
		// scene is expected only after the 1.2 s wait.
		Run("Select SwitchRightchild", "Select SwitchRightParent", "Select SwitchRightchild", "Select Load");
		Assert.Equal(new[] { 1, 1 }, BroGame.selectIndexes);
		Assert.True(Find("Joystick"));
		Run("wait 1.2");
		Assert.Equal("house1", SceneManager.loadedScene);
		Assert.True(Find("HouseScene1") && Find("MouseModel1") && !Find("MouseModel0"));
	}

	[Fact]
	public void LoadingScreenCyclesItsLabelWhileALevelLoads () {
		UILabel label = LoadingScreen.Instance.loadingLabel;
		// Label trace from Load: at 0.1 s it reads Loading, at 0.7 s Loading..., at 0.9 s Loading
		// again, and by 1.2 s house0 is loaded and the panel is gone.
		Run("Select Load", "wait 0.1");
		Assert.True(Find("LoadingPanel"));
		Assert.Equal("Loading", label.text);
		Run("wait 0.6");
		Assert.Equal("Loading...", label.text);
		Run("wait 0.2");
		Assert.Equal("Loading", label.text);
		Run("wait 0.3");
		Assert.Equal("house0", SceneManager.loadedScene);
		Assert.False(Find("LoadingPanel"));
	}

	[Fact]
	public void SingletonsKeptAcrossLoadsDestroyTheirCopies () {
		// The instances are kept from before the round trip; Count counts only active objects, so
		// 1 means no second copy is active.
		LoadingScreen loading = LoadingScreen.Instance;
		GameSettings settings = GameSettings.Instance;
		Level();
		Run("Picker BtnMenuSelect", "wait 0.1");
		Assert.Equal("menu", SceneManager.loadedScene);
		Assert.Equal(1, Count("LoadingScreen"));
		Assert.Equal(1, Count("GameSettings"));
		Assert.True(LoadingScreen.Instance == loading && GameSettings.Instance == settings);
	}

	[Fact]
	public void BestTimeIs5959FirstThenTheFinishedRunsTime () {
		// The label reads 59:59 before any run; three pickups after 3 s are expected to end the
		// run and store 00:03.
		Assert.Equal("59:59", Get<UILabel>("BestTimeLabel").text);
		Level();
		Run("wait 3", "Item(Clone) OnTriggerEnter Player", "Item(Clone) OnTriggerEnter Player", "Item(Clone) OnTriggerEnter Player", "wait 0.1");
		Run("Picker BtnMenuSelect", "wait 0.1");
		Assert.Equal("00:03", Get<UILabel>("BestTimeLabel").text);
	}

	[Fact]
	public void ControlsChoiceIsKeptAcrossLoads () {
		Run("Controls OpenControlsChooser");
		Assert.True(Find("ControlsPanel"));
		Run("Controls SelectAcceleration");
		Assert.Equal(ControlsType.Accelerometer, GameSettings.Instance.controlsType);
		Run("Controls SelectSimpleControls", "Controls CloseControlsChooser");
		Assert.False(Find("ControlsPanel"));
		Level();
		Assert.Equal(ControlsType.Simple, GameSettings.Instance.controlsType);
	}

	[Fact]
	public void StoreLinkOpensItsAddressAndHidesWithoutAndroid () {
		// Said captures what the click printed; with android off, rerunning Start is expected to
		// deactivate the link.
		Assert.Contains("Opening https://example.com/store", Said("StoreLink OnClick"));
		GameObject link = Find("StoreLink");
		link.GetComponent<OpenUrl>().android = false;
		link.SendMessage("Start");
		Assert.False(link.activeSelf);
	}
}

/*
 * Plays one level end to end from the menu: house 1 with mouse 1, two item pickups and a trap hit
 * after 2 s, then the end screen with the elapsed time.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests : Play {

	[Fact]
	public void MenuLoadsALevelThatPlaysToItsEndScreen () {
		Assert.Equal("menu", SceneManager.loadedScene);
		Level(1, 1);
		Assert.Equal("house1", SceneManager.loadedScene);
		Run("wait 2", "Item(Clone) OnTriggerEnter Player", "Item(Clone) OnTriggerEnter Player", "Trap(Clone) OnTriggerEnter Player", "wait 0.1");
		Assert.True(Find("EndScreen"));
		Assert.Equal("You Time: 00:02", Find("EndScore").GetComponent<UILabel>().text);
	}
}

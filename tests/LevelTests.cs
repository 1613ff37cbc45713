/*
 * Checks the level scene that Program builds, driving it with commands written in the same form as
 * Program's console lines and reading back objects, labels, prefs and time. Each test starts from
 * a freshly built level in the constructor, and some reopen it after returning to the menu. The
 * frame counts come from "wait": each 0.1 s is one frame, so "wait 2" is 20 frames of game time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Xunit;

public class LevelTests : Play {

	public LevelTests () {
		Level();
	}

	[Fact]
	public void PickerWrapsInEachStageAndOpensTheChoice () {
		Run("Picker SwitchLeft");
		Assert.True(Find("HouseItem1") && !Find("HouseItem0"));
		Run("Picker Load");
		Assert.True(Find("MouseStage") && !Find("HouseStage") && Find("MouseItem0"));
		Run("Picker SwitchLeft", "Picker SwitchRight", "Picker SwitchRight");
		Assert.Equal(3, BroSelect.Instance.levelIndex[1]);
		Run("Picker Load");
		Assert.Equal(1, BroGame.Instance.houseNumber);
		Assert.Equal(1, BroGame.Instance.mouseNumber);
		Assert.True(Find("HouseScene1") && Find("MouseModel1") && Find("PickerGame") && !Find("PickerSelect"));
		Run("Picker BtnMenuSelect");
		Assert.Equal(0, BroSelect.Instance.stage);
		Run("Picker BtnMenuSelect");
		Assert.Equal("menu", SceneManager.loadedScene);
	}

	[Fact]
	public void ARunCountsTimesAndEndsAtMaxItems () {
		Run("wait 2", "Item(Clone) OnTriggerEnter Player", "Trap(Clone) OnTriggerEnter Player");
		// Twenty frames of 0.1 s show as "00:02".
		Assert.Equal("00:02", Get<UILabel>("Timer").text);
		Run("wait 0.1");
		// An item and a trap both count, giving 2 of maxItems 3.
		Assert.Equal("2/3", Get<UILabel>("Score").text);
		// The third count reaches maxItems and ends the run.
		Run("Item(Clone) OnTriggerEnter Player", "wait 0.1", "wait 1");
		Assert.False(SoundPlayer.Instance.loopSoundSource.isPlaying);
		Assert.True(Find("OneShotObject_end") && Find("EndScreen") && !Find("ControlsUI"));
		// The best result stored is the run time in seconds, here 2.
		Assert.Equal(2, PlayerPrefs.GetInt("BestScore"));
		Assert.Equal("You Time: 00:02", Get<UILabel>("EndScore").text);
		Assert.Equal(0f, Time.timeScale);
		Run("Game Close");
		Assert.False(Find("Player") || Find("HouseScene0"));
	}

	[Fact]
	public void AWorseTimeKeepsTheBest () {
		PlayerPrefs.SetInt("BestScore", 1);
		Run("Picker BtnMenuSelect");
		Level();
		// With a stored best of 1, a 2-second run does not replace it, so a lower time counts as
		// better.
		Run("wait 2", "Item(Clone) OnTriggerEnter Player", "Item(Clone) OnTriggerEnter Player", "Item(Clone) OnTriggerEnter Player", "wait 0.1");
		Assert.True(Find("EndScreen"));
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void APickupShowsItsHouseModelCountsOncePaysByMouseAndSounds () {
		Run("Picker BtnMenuSelect");
		Level(1, 1);
		GameObject item = Find("Item(Clone)");
		Assert.True(Find("ItemModel1") && !Find("ItemModel0"));
		// A collider other than the player's leaves the item in place.
		item.SendMessage("OnTriggerEnter", Get<Collider>("Man"));
		Assert.True(item.activeSelf);
		Run("Item(Clone) OnTriggerEnter Player");
		// A second trigger on the same item does not count or pay again: the count stays 1 and the
		// coins stay at 20.
		item.SendMessage("OnTriggerEnter", Get<Collider>("Player"));
		Assert.Equal(1, BroGame.Instance.countPickUpItems);
		Assert.Equal(20, PlayerPrefs.GetInt("Currency"));
		Assert.True(Find("OneShotObject_pickup"));
	}

	[Fact]
	public void ATrapTakes20HPSoundsAndCounts () {
		Run("Trap(Clone) OnTriggerEnter Player");
		Assert.Equal(80f, HorseController.Instance.HP);
		Assert.True(Find("OneShotObject_trap"));
		Assert.Equal(1, BroGame.Instance.countPickUpItems);
	}

	[Fact]
	public void SpawnerPutsItemsThenTrapsOnEveryPointOnce () {
		Assert.Equal(3, Count("Item(Clone)"));
		Assert.Equal(3, Count("Trap(Clone)"));
		// The six points split into three items and three traps, and each point is taken off the
		// list as it is used.
		Assert.Empty(Get<Spawner>("Spawner").spawnPoints);
		var placed = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.transform.position);
		var points = Engine.objects.Where(o => o.name.StartsWith("SpawnPoint")).Select(o => o.transform.position);
		Assert.Equal(points.OrderBy(p => p.x), placed.OrderBy(p => p.x));
	}

	[Fact]
	public void AnItemRespawnsWhenItsTimeHasRunOut () {
		Run("Respawn SetTimer", "wait 1.9");
		Assert.False(Find("RespawnModel"));
		Run("wait 0.2");
		Assert.True(Find("RespawnModel"));
	}

	[Fact]
	public void ATeleportMovesThePlayerToAnExitOfThisScene () {
		Assert.False(Get<Renderer>("ExitA").enabled || Get<Renderer>("ExitB").enabled);
		Run("Picker BtnMenuSelect");
		Level();
		Run("TeleportA OnTriggerEnter Player");
		// After reopening the level, only this scene's two teleports are registered.
		Assert.Equal(2, TeleportsController.teleports.Count);
		Transform player = Find("Player").transform;
		// The exit teleport is the one closed to entry, so the player is not sent straight back.
		// It reopens within 0.2 s.
		Teleport exit = TeleportsController.teleports.Single(t => !t.canEnter);
		Assert.True(exit);
		Assert.Equal(exit.exitPoint.position, player.position);
		Assert.Equal(exit.exitPoint.rotation, player.rotation);
		Run("wait 0.2");
		Assert.True(exit.canEnter);
	}

	[Fact]
	public void TheManIsScaredForTenSeconds () {
		ManTerrified man = Get<ManTerrified>("Man");
		Run("Man EnterMouse");
		Assert.True(Get<UnityEngine.AI.NavMeshAgent>("Man").isStopped);
		Assert.True(Find("Terrified") && !Find("Walking") && Find("OneShotObject_scream"));
		// The second scare at 5 s does not restart the clock: the man is still scared at 9.8 s and
		// walking again at 10.2 s.
		Run("wait 5", "Man EnterMouse", "wait 4.8");
		Assert.True(man.scare);
		Run("wait 0.4");
		Assert.False(Get<UnityEngine.AI.NavMeshAgent>("Man").isStopped);
		Assert.True(Find("Walking") && !Find("Terrified"));
	}

	[Fact]
	public void WaypointsHandTheManOn () {
		AICharacterControl walker = Get<AICharacterControl>("Man");
		Run("Waypoint1 OnTriggerEnter Man");
		Assert.Equal(Find("Waypoint2").transform, walker.target);
		Run("Waypoint2 OnTriggerEnter Player");
		Assert.Equal(Find("Waypoint2").transform, walker.target);
		Run("Waypoint2 OnTriggerEnter Man");
		Assert.Equal(Find("Waypoint1").transform, walker.target);
	}

	[Fact]
	public void ParticlesRunOnUnscaledTimeOnlyWhilePaused () {
		Assert.Equal(1, Get<ParticleSystemRenderer>("Particles").sortingOrder);
		Run("wait 1");
		// With a time scale of 1 the particles do not advance; after Game Close, one second of
		// unscaled time advances them by 1.
		Assert.Equal(0f, Get<ParticleSystem>("Particles").time);
		Run("Game Close", "wait 1");
		Assert.Equal(1f, Get<ParticleSystem>("Particles").time, 3);
	}
}

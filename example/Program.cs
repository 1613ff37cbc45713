// Plays Unity's part for the game's scripts: builds the menu and level scenes in code and registers
// them with the engine stand-in, runs frames, and delivers the clicks and triggers typed on its input.
using System.Collections;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.ThirdPerson;
using Object = UnityEngine.Object;

public static class Program {

	/// <summary>
	/// Main calls Start first so the menu already exists before the first command. An exception
	/// from a command, including one thrown inside a game script reached through SendMessage (Call
	/// invokes with DoNotWrapExceptions, so the script's own exception type shows), is printed and
	/// the loop reads the next line until input ends.
	/// </summary>
	public static void Main () {
		Start();
		System.Console.WriteLine("Type: <object> <method> [number or object], wait <seconds>, look, look <object>");
		string line;
		while ((line = System.Console.ReadLine()) != null) {
			try {
				Command(line);
			} catch (System.Exception e) {
				System.Console.WriteLine(e.GetType().Name + ": " + e.Message);
			}
		}
	}

	public static void Start () {
		// Reset clears objects, coroutines, timers, prefs and the time scale, so calling Start
		// again, as a test might, begins from nothing.
		Engine.Reset();
		SceneManager.AddScene(0, "menu", Menu);
		SceneManager.AddScene(2, "house0", Level);
		SceneManager.AddScene(3, "house1", Level);
		SceneManager.LoadScene("menu");
		// Load has only run Awake; this 0.1 s frame gives the menu's scripts their Start and a
		// first Update before any command.
		Engine.Frame(0.1f);
	}

	public static void Command (string line) {
		// A null separator splits on any whitespace, and RemoveEmptyEntries keeps repeated spaces
		// from making empty words, so a blank line ends here with no words.
		string[] words = line.Split((char[])null, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		if (words[0] == "wait" && words.Length == 2) {
			// Runs one 0.1 s frame per step while more than 0.05 s remains: "wait 2" runs 20
			// frames, "wait 0.1" one, and "wait 0.04" none. The 0.05 margin absorbs float
			// rounding; 0.3 minus three steps of 0.1 can leave a tiny positive rest that a test
			// against zero would turn into an extra frame. The invariant culture reads "0.1" with
			// a dot in any locale.
			for (float t = float.Parse(words[1], CultureInfo.InvariantCulture); t > 0.05f; t -= 0.1f) Engine.Frame(0.1f);
		} else if (words[0] == "look") {
			// Only the second word is inspected; any further words are ignored.
			if (words.Length == 1) Look(); else Inspect(words[1]);
		} else {
			GameObject go = GameObject.Find(words[0]);
			object argument = null;
			int number;
			if (words.Length > 2) {
				GameObject other = GameObject.Find(words[2]);
				// A third word that parses as an integer is passed as that number even if an
				// object has the same name. Otherwise it becomes the Collider of the active object
				// with that name, so "Player" fits an OnTriggerEnter(Collider) handler. An object
				// without a Collider gives null.
				argument = int.TryParse(words[2], out number) ? (object)number : other ? other.GetComponent<Collider>() : null;
			}
			// Rejects an unknown or inactive first object, a missing method word, or a third word
			// that gave neither a number nor a collider. Words after the third are ignored.
			if (!go || words.Length < 2 || words.Length > 2 && argument == null) {
				System.Console.WriteLine("No such object or command: " + line);
			} else {
				// Every script on the object that has a method of this name is called, with the
				// argument going to its first parameter.
				go.SendMessage(words[1], argument);
			}
		}
	}

	static void Look () {
		System.Console.WriteLine("Scene " + SceneManager.loadedScene + (Application.isLoadingLevel ? " (loading)" : ""));
		// Only root objects are listed here; Show walks down to the children. Prefabs have left
		// Engine.objects, so they never appear.
		foreach (GameObject go in Engine.objects.Where(o => o.transform.parent == null)) Show(go, "  ");
		// Lists the clip of every playing AudioSource on an active object.
		System.Console.WriteLine("Sounds: " + string.Join(", ", Engine.objects.Where(o => o.activeInHierarchy)
			.SelectMany(o => o.GetComponents<AudioSource>()).Where(s => s.isPlaying).Select(s => s.clip.name)));
	}

	static void Show (GameObject go, string indent) {
		// Returning on an inactive object also hides its whole subtree, matching
		// activeInHierarchy.
		if (!go.activeSelf) return;
		UILabel label = go.GetComponent<UILabel>();
		System.Console.WriteLine(indent + go.name + (label ? " \"" + label.text + "\"" : ""));
		foreach (Transform child in go.transform) Show(child.gameObject, indent + "  ");
	}

	static void Inspect (string name) {
		GameObject go = GameObject.Find(name);
		if (!go) {
			System.Console.WriteLine("No such object: " + name);
			return;
		}
		foreach (Component c in go.GetComponents<Component>()) {
			System.Console.WriteLine(c.GetType().Name);
			// Only public instance fields are listed; properties and private state are not.
			foreach (var f in c.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance)) {
				System.Console.WriteLine("  " + f.Name + ": " + Text(f.GetValue(c)));
			}
		}
	}

	static string Text (object value) {
		// A null reference and a destroyed Unity object both convert to false, so both print
		// "None", and a live one prints its name.
		if (value == null || value is Object) return (Object)value ? ((Object)value).name : "None";
		// Arrays and lists print as brackets with each element passed through Text again. Strings
		// are excluded because they would otherwise enumerate as characters.
		if (value is IEnumerable && !(value is string)) return "[" + string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Text)) + "]";
		return value + "";
	}

	static GameObject Obj (string name, GameObject parent = null, bool active = true) {
		GameObject go = new GameObject(name);
		if (parent) go.transform.parent = parent.transform;
		// New objects start active, so SetActive(true) changes nothing. SetActive(false) keeps the
		// object, and everything under it, from being awakened until something activates it.
		go.SetActive(active);
		return go;
	}

	static T Add<T> (string name, GameObject parent = null, bool active = true) where T : Component, new() {
		return Obj(name, parent, active).AddComponent<T>();
	}

	static Transform Point (string name, float x, float z, GameObject parent = null) {
		Transform point = Obj(name, parent).transform;
		point.position = new Vector3(x, 0f, z);
		return point;
	}

	/// <summary>
	/// Scene builders run while Engine.building is set, so no Awake fires here. Load then awakens
	/// the active roots, so every field assigned below is already in place when the scripts' Awake
	/// runs.
	/// </summary>
	static void Menu () {
		Add<GameSettings>("GameSettings");
		LoadingScreen loading = Add<LoadingScreen>("LoadingScreen");
		loading.dontDestroy = true;
		loading.labelUpdateTime = 0.2f;
		loading.loadingScreen = Obj("LoadingPanel", loading.gameObject);
		loading.loadingLabel = Add<UILabel>("LoadingLabel", loading.loadingScreen);
		ControlsChooser controls = Add<ControlsChooser>("Controls");
		controls.controlsContainer = Obj("ControlsPanel", controls.gameObject, false);
		LoadBestScore best = Add<LoadBestScore>("BestTime");
		best.bestScore = Add<UILabel>("BestTimeLabel", best.gameObject);
		Add<OpenUrl>("StoreLink").andoidURL = "https://example.com/store";

		Select select = Add<Select>("Select");
		select.selectItemContainer = Obj("SelectItems", select.gameObject);
		select.helpContainer = Obj("Help", select.gameObject, false);
		select.gameContainer = Obj("GameContainer", select.gameObject);
		select.endGameContainer = Obj("GameOver", select.gameObject, false);
		select.JoyStick = Obj("Joystick", select.gameObject, false);
		select.isHelp = select.isSelect = true;
		select.menuItems = new[] { Carousel("House", select.selectItemContainer), Carousel("Mouse", select.selectItemContainer) };
	}

	static LevelItem Carousel (string name, GameObject parent) {
		// Carousel("House", ...) gives an inactive "Houses" container holding inactive House0 and
		// House1.
		GameObject container = Obj(name + "s", parent, false);
		return new LevelItem { parentContainer = container, childrenItems = new[] { Obj(name + "0", container, false), Obj(name + "1", container, false) } };
	}

	static void Level () {
		// Clips are keyed by file name. A missing "music", "pickup", "end", "trap" or "scream"
		// file makes the lookups below throw KeyNotFoundException.
		var clips = Resources.LoadAll("Sounds").Cast<AudioClip>().ToDictionary(c => c.name);
		SoundPlayer sound = Add<SoundPlayer>("SoundPlayer");
		sound.oneShotSoundsSource = sound.gameObject.AddComponent<AudioSource>();
		sound.loopSoundSource = sound.gameObject.AddComponent<AudioSource>();
		sound.sources = new[] { sound.oneShotSoundsSource, sound.loopSoundSource };
		Add<RewardedVideoController>("RewardedVideo");

		BroGame game = Add<BroGame>("Game");
		game.player = Obj("Player", null, false);
		game.player.tag = "Player";
		game.player.AddComponent<Collider>();
		game.player.AddComponent<HorseController>().models = new[] { Obj("MouseModel0", game.player), Obj("MouseModel1", game.player) };
		// One inactive scene per house index; the tests expect only the chosen one to show.
		game.scene3D = new[] { Obj("HouseScene0", null, false), Obj("HouseScene1", null, false) };
		game.mouseSpawn = new[] { Point("MouseSpawn0", 0f, 0f).gameObject, Point("MouseSpawn1", 50f, 0f).gameObject };
		// Items and traps both count toward this: the tests end a run after one item, one trap and
		// a second item.
		game.maxItems = 3;
		game.bckMusic = new[] { clips["music"] };
		game.pickUpItemSound = clips["pickup"];
		game.endSound = clips["end"];
		game.controlsUI = Obj("ControlsUI");
		game.joy = Add<UnityEngine.UI.Image>("Joy", game.controlsUI);
		game.scoreUI = Add<UILabel>("Score", game.controlsUI);
		game.timerLabel = Add<UILabel>("Timer", game.controlsUI);

		BroSelect picker = Add<BroSelect>("Picker");
		picker.selectContainer = Obj("PickerSelect", picker.gameObject);
		picker.gameContainer = Obj("PickerGame", picker.gameObject);
		picker.endGameContainer = Obj("EndScreen", picker.gameObject, false);
		game.endScoreUI = Add<UILabel>("EndScore", picker.endGameContainer);
		picker.stages = new[] { Obj("HouseStage", picker.selectContainer), Obj("MouseStage", picker.selectContainer) };
		// Four choices shared by both stages: minIndex and maxIndex give the house stage indices 0
		// to 1 and the mouse stage 2 to 3.
		picker.items = new[] { "HouseItem0", "HouseItem1", "MouseItem0", "MouseItem1" }.Select(n => Obj(n, picker.selectContainer, false)).ToArray();
		picker.levelIndex = new int[2];
		picker.prevIndex = new int[2];
		picker.minIndex = new[] { 0, 2 };
		picker.maxIndex = new[] { 1, 3 };

		Spawner spawner = Add<Spawner>("Spawner");
		// Six points at x = 0, 5, ..., 25 and z = 10; the tests expect three items and three
		// traps, one per point.
		spawner.spawnPoints = Enumerable.Range(0, 6).Select(i => Point("SpawnPoint" + i, i * 5f, 10f)).ToList();
		PickUpItem item = Add<PickUpItem>("Item");
		item.items = new[] { Obj("ItemModel0", item.gameObject, false), Obj("ItemModel1", item.gameObject, false) };
		// Removing the template from Engine.objects means it never gets Awake, Start or Update and
		// Find cannot see it. Only its Instantiate copies, named "Item(Clone)", run.
		spawner.itemPrefab = Engine.MakePrefab(item.gameObject);
		TrapItem trap = Add<TrapItem>("Trap");
		trap.trap = clips["trap"];
		spawner.mouseTrapsPrefab = Engine.MakePrefab(trap.gameObject);

		foreach (string name in new[] { "A", "B" }) {
			Teleport teleport = Add<Teleport>("Teleport" + name);
			teleport.exitPoint = Point("Exit" + name, name == "A" ? -20f : 20f, -10f, teleport.gameObject);
			// Exit A keeps the identity rotation; (0, 1, 0, 0) turns exit B half a turn about the
			// y axis.
			teleport.exitPoint.rotation = new Quaternion(0f, name == "A" ? 0f : 1f, 0f, name == "A" ? 1f : 0f);
			teleport.exitPoint.gameObject.AddComponent<Renderer>();
		}

		ManTerrified man = Add<ManTerrified>("Man");
		man.gameObject.tag = "Man";
		man.gameObject.AddComponent<Collider>();
		man.gameObject.AddComponent<UnityEngine.AI.NavMeshAgent>();
		man.gameObject.AddComponent<AICharacterControl>();
		man.terrified = Obj("Terrified", man.gameObject, false);
		man.walking = Obj("Walking", man.gameObject);
		man.scream = clips["scream"];
		NextWaypoint first = Add<NextWaypoint>("Waypoint1"), second = Add<NextWaypoint>("Waypoint2");
		// The two waypoints point at each other, so the man walks a loop between them.
		first.next = second.gameObject;
		second.next = first.gameObject;

		GameObject particles = Obj("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<ParticleSystemRenderer>();
		particles.AddComponent<ParticleNoTimeScale>();
		PickUpItemsSpawn respawn = Add<PickUpItemsSpawn>("Respawn");
		respawn.itemModel = Obj("RespawnModel", respawn.gameObject, false);
		// The tests expect the model to be still hidden after 1.9 s and shown after 2.1 s.
		respawn.timeToRespawn = 2f;
	}
}

using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part, which the engine plays on a device: it builds each scene's objects with the
/// game's components (blank placeholder sprites, all at z 0, prefabs under one inactive object),
/// runs frames of 1/60 s and turns commands, one a line, into touches:
/// scene NAME, tap OBJECT, drag OBJECT TARGET... (an object's name or a world point x,y), wait FRAMES.
/// After each command it prints a status line.
/// </summary>
public class Host {
	const float frameTime = 1f / 60f;
	const float dragStep = 0.1f;

	static readonly string[] machines = { "redMachine", "blueMachine", "greenMachine" };

	List<string> built = new List<string>();
	GameObject prefabs;

	static void Main() {
		Host host = new Host();
		Console.WriteLine(host.Status());
		string line;
		while ((line = Console.ReadLine()) != null)
			if (line.Trim() != "") Console.WriteLine(host.Run(line));
	}

	public Host() {
		Engine.sceneBuilder = Build;
		Run("scene menuScene");
	}

	public string Run(string command) {
		string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words[0] == "scene" && words.Length == 2) {
			SceneManager.LoadScene(words[1]);
			Frame();
		}
		else if (words[0] == "wait" && words.Length == 2) {
			for (int i = int.Parse(words[1]); i > 0; i--) Frame();
		}
		else if ((words[0] == "tap" && words.Length == 2) || (words[0] == "drag" && words.Length > 2)) {
			Vector3? start = Point(words[1]);
			if (start == null) return "no object " + words[1];
			// Pressed on the object, moved to each target in turn, then released.
			Vector3 at = start.Value;
			Touch(at, true);
			for (int i = 2; i < words.Length; i++) {
				Vector3? target;
				while ((target = Point(words[i])) != null && !Vector3.Equals(at, target.Value)) {
					at = Vector3.MoveTowards(at, target.Value, dragStep);
					Touch(at, true);
				}
			}
			Touch(at, false);
			// One frame more, so that a scene the release loads is in place.
			Frame();
		}
		else {
			return "commands: scene NAME, tap OBJECT, drag OBJECT TARGET..., wait FRAMES";
		}
		return Status();
	}

	public string Status() {
		GameObject text = GameObject.Find("instructions");
		return "scene " + SceneManager.GetActiveScene().name
			+ " | gumballState " + (globalScript.gumballState ?? "-")
			+ " | mixState " + (globalScript.mixState ?? "-")
			+ " | text \"" + (text == null ? "" : text.GetComponent<TextMesh>().text.Replace("\n", " ")) + "\""
			+ " | interstitials " + AdNetwork.interstitialsShown
			+ " | isAllUnlocked " + PlayerPrefs.GetInt("isAllUnlocked");
	}

	static void Frame() { Engine.Frame(frameTime); }

	static void Touch(Vector3 world, bool held) {
		Input.SetPointer(Camera.main.WorldToScreenPoint(world), held);
		Frame();
	}

	static Vector3? Point(string target) {
		string[] xy = target.Split(',');
		if (xy.Length == 2)
			return new Vector3(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture), 0);
		GameObject g = GameObject.Find(target);
		return g == null ? (Vector3?)null : g.transform.position;
	}

	// Called by the engine when a scene loads, after the last scene's objects are gone.
	void Build(string scene) {
		built.Clear();
		GameObject camera = Make("Main Camera", null, 0, 0);
		camera.AddComponent<Camera>();
		camera.AddComponent<touchController>();
		camera.AddComponent<iAPSystem>();
		prefabs = Make("prefabs", null, 0, 0);
		prefabs.SetActive(false);

		if (scene == "menuScene") Menu();
		else if (scene == "machineSelectScene") MachineSelect();
		else if (scene == "gumballScene") Gumball();
		else if (scene == "chocolateMixScene") Kitchen(false);
		else if (scene == "gumMixScene") Kitchen(true);
		else if (scene == "levelSelectScene") LevelSelect();
		else Back("menuScene");

		Console.WriteLine(scene + ": " + string.Join(", ", built));
	}

	void Menu() {
		Make("logo", null, 0, 2, 6, 3).AddComponent<logoMenuClass>();
		Box("buyButton", null, -3, -3, 2, 1, 1).AddComponent<buyIapButtonClass>();
		Box("moreGamesButton", null, 3, -3, 2, 1, 1).AddComponent<moregamesButtonClass>();
	}

	void MachineSelect() {
		GameObject row = Make("machineSelect", null, 0, 0);
		foreach (string machine in machines) Make(machine, row, 0, 0, 4, 6);
		row.AddComponent<machineSelectClass>().widthApartItems = 6;
		Back("menuScene");
	}

	void Gumball() {
		// Machine variants of four children, the lever at index 3; only the first is shown.
		GameObject group = Make("machines", null, 0, 1);
		foreach (string machine in machines) {
			GameObject variant = Make(machine, group, 0, 0);
			Make("globe", variant, 0, 1.5f, 4, 4);
			Make("body", variant, 0, -1.5f, 3, 2);
			Make("slot", variant, 1, -1, 0.5f, 0.5f);
			Make("lever", variant, 1, -1.5f, 0.5f, 0.5f);
			variant.SetActive(machine == machines[0]);
		}
		group.AddComponent<machineDecorationClass>();

		GameObject gumball = Make("gumball", prefabs, 0, 0, 1, 1);
		gumballClass ball = gumball.AddComponent<gumballClass>();
		ball.gumballData = Sprites("gumball", 1);
		ball.blowedGumballData = Sprites("blownGumball", 3);

		GameObject blow = Box("blowButton", null, 3, -4, 2, 1, 2);
		blow.AddComponent<blowButtonClass>();
		blow.SetActive(false);
		GameObject chew = Box("chewButton", null, -3, -4, 2, 1, 2);
		chew.AddComponent<chewButtonClass>().blowButton = blow;
		chew.SetActive(false);

		coinClass coin = Box("coinButton", null, 6, -3, 1, 1, 4).AddComponent<coinClass>();
		coin.coin = Make("coin", prefabs, 0, 0, 0.5f, 0.5f);
		coin.machineSelect = group;
		coin.gumball = gumball;
		coin.chewButton = chew;
		Back("machineSelectScene");
	}

	void Kitchen(bool gum) {
		GameObject emptySprite = Make("emptySprite", prefabs, 0, 0);
		GameObject pan = Make("pan", null, 0, -1, 4, 3);
		GameObject text = Make("instructions", null, 0, 4);
		text.AddComponent<TextMesh>();
		Make("shadow", text, 0.05f, -0.05f).AddComponent<TextMesh>();
		Box("stove", null, 0, -4, 4, 1, 0).AddComponent<stoveButtonClass>();

		GameObject kitchen = Make("ingredients", null, 0, 0);
		kitchen.AddComponent<AudioSource>();
		kitchen.AddComponent<AudioSource>();
		GameObject group = Make(gum ? "EggNog" : "choco_crisp", kitchen, 0, 0);
		string[] names = { "sugar", "water", "vanilla", gum ? "gumBase" : "crispRice" };
		for (int i = 0; i < names.Length; i++) {
			ingredientItemClass item = Box(names[i], group, -6, 3 - 1.5f * i, 1, 1, 3).AddComponent<ingredientItemClass>();
			item.pan = pan.GetComponent<SpriteRenderer>();
			item.particle = new Sprite(names[i] + "Particle", 0.3f, 0.3f);
			item.particlePrefab = emptySprite;
		}

		// The chocolate pan: child 0 the drop collider, child 1 the chocolate; the gum tray: six slots.
		GameObject finalPanGroup = Make("finalPanGroup", null, 6, -2);
		GameObject finalPan = Make(gum ? "gumTray" : "choco_crisp", finalPanGroup, 0, 0, 3, 2);
		if (gum) {
			for (int i = 0; i < 6; i++) Box("slot" + i, finalPan, i % 3 - 1, 0.5f - i / 3, 0.9f, 0.9f, 0);
		}
		else {
			Box("drop", finalPan, 0, 0, 2, 2, 0);
			Make("chocolate", finalPan, 0, 0, 2, 1.5f);
		}

		// Both mixers have these fields.
		dynamic mixer = gum ? (object)kitchen.AddComponent<ingredientsGumSelectClass>() : kitchen.AddComponent<ingredientsSelectClass>();
		mixer.instructionsText = text.AddComponent<instructionsTextClass>();
		mixer.meltedIngredients = new List<Sprite> { new Sprite("melted", gum ? 3 : 8, gum ? 3 : 8) };
		mixer.mixSpoon = Spoon("mixSpoon", 2.5f);
		mixer.scoopSpoon = Spoon("scoopSpoon", 3.5f);
		mixer.emptySprite = emptySprite;
		mixer.pan = pan;
		mixer.finalPanGroup = finalPanGroup;
	}

	void LevelSelect() {
		GameObject button = Make("levelButton", prefabs, 0, 0, 1, 1);
		button.AddComponent<Animator>();
		Make("number", button, 0, 0).AddComponent<TextMesh>();
		GameObject circle = Make("selectionCircle", prefabs, 0, -4.5f, 0.5f, 0.5f);
		circle.AddComponent<Animator>();

		levelSelectCreationClass levels = Make("levelSelect", null, 0, 0).AddComponent<levelSelectCreationClass>();
		levels.levelsPage = Make("levelsPage", prefabs, 0, 0);
		levels.levelButton = button;
		levels.selectionCircle = circle;
		levels.scrollSelectGroup = Make("scrollSelectGroup", null, 0, 0);
		levels.titleText = Make("title", null, 0, 4.5f);
		levels.numberOfLevels = 30;
	}

	// Off screen to the right; the kitchen slides it in.
	GameObject Spoon(string name, float y) {
		GameObject spoon = Box(name, null, 12, y, 1, 1, 1);
		spoon.AddComponent<spoonClass>();
		Make("tip", spoon, 0, 0);
		return spoon;
	}

	void Back(string scene) {
		Box("backButton", null, -8, 4.3f, 1, 1, 1).AddComponent<backButtonClass>().backScene = scene;
	}

	static Sprite[] Sprites(string name, float size) {
		return new[] { new Sprite(name + "Red", size, size), new Sprite(name + "Blue", size, size), new Sprite(name + "Green", size, size) };
	}

	// An object at (x, y) under parent, with a blank sprite of w x h units.
	GameObject Make(string name, GameObject parent, float x, float y, float w = 0, float h = 0) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.SetParent(parent.transform);
		g.transform.localPosition = new Vector3(x, y, 0);
		g.AddComponent<SpriteRenderer>().sprite = new Sprite(name, w, h);
		built.Add(name);
		return g;
	}

	// The same with a collider of its size and a number of sounds.
	GameObject Box(string name, GameObject parent, float x, float y, float w, float h, int sounds) {
		GameObject g = Make(name, parent, x, y, w, h);
		g.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
		for (int i = 0; i < sounds; i++) g.AddComponent<AudioSource>();
		return g;
	}
}

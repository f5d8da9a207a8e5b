// The host: builds the three scenes in code, as Unity's scene files would, and runs the commands
// read from standard input, one a line.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Program {
	// An asset: it outlives the scene.
	static Material background = new Material();

	/// <summary>
	/// Stops at end of input or once a command sets Application.quit, which is checked before each
	/// read.
	/// </summary>
	public static void Main() {
		Boot();
		string line;
		while(!Application.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	/// <summary>
	/// Clears all objects and timers, registers the three scene builders by name, loads the menu
	/// and runs one frame so its scripts start.
	/// </summary>
	public static void Boot() {
		Engine.Reset();
		Application.scenes["0_MainMenu"] = MainMenu;
		Application.scenes["1_Levels"] = Levels;
		Application.scenes["2_GamePlay"] = GamePlay;
		Application.LoadLevel("0_MainMenu");
		Engine.Frame();
	}

	public static void Run(string line) {
		string[] words = line.Split(' ');
		// A one-word line gives a null name; inactive objects are not found, so commands aimed at
		// them do nothing.
		GameObject target = GameObject.Find(words.ElementAtOrDefault(1));
		switch(words[0]) {
		case "wait":
			// Seconds become whole frames of 1/64 s: "wait 0.2" is 12.8, rounded to 13. It returns
			// early, adding no extra frame.
			for(float frames = MathF.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Engine.step); frames > 0; frames--) Engine.Frame();
			return;
		case "show":
			// Searches the scene list itself, so inactive objects such as the hidden exit dialog
			// can still be shown.
			Show(GameObject.scene.Find(g => g.name == words[1]));
			return;
		case "click":
			Button button = target?.GetComponent<Button>();
			// A click on a disabled button is dropped, but a frame still runs.
			if(button != null && button.enabled) button.onClick();
			break;
		case "key":
			// The key counts as held only for the one frame below; an unknown key name throws.
			Input.held = Enum.Parse<KeyCode>(words[1]);
			break;
		case "touch":
			Collider other = GameObject.Find(words[2])?.GetComponent<Collider>();
			// Sends OnTriggerEnter, with the second object's collider, to every script on the
			// first; nothing happens if either is missing.
			if(other != null) target?.SendMessage("OnTriggerEnter", other);
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			return;
		}
		Engine.Frame();
		Input.held = null;
	}

	/// <summary>
	/// Lists only public fields declared on Component subclasses, so name and gameObject are left
	/// out and a button prints as "Button enabled True onClick" plus the delegate.
	/// </summary>
	static void Show(GameObject g) {
		if(g == null) return;
		Console.WriteLine(g.name + " active " + g.activeInHierarchy);
		// Each component with its public fields.
		foreach(Component c in g.GetComponents<Component>())
			Console.WriteLine("  " + c.GetType().Name + string.Concat(c.GetType().GetFields().Where(f => f.DeclaringType.IsSubclassOf(typeof(Component))).Select(f => $" {f.Name} {f.GetValue(c)}")));
	}

	static GameObject NewButton(string name, Action onClick) {
		GameObject g = new GameObject(name, typeof(Button));
		g.GetComponent<Button>().onClick = onClick;
		return g;
	}

	static void MainMenu() {
		new GameObject("AudioSource", typeof(AudioSource), typeof(BgSoundController));
		MainMenuScript menu = new GameObject("MainMenu").AddComponent<MainMenuScript>();
		menu.exitDialouge = new GameObject("ExitDialog");
		// Yes and No are children of the dialog, so hiding the dialog also hides them from
		// GameObject.Find and from the frame loop.
		NewButton("Yes", menu.BtnYes).transform.SetParent(menu.exitDialouge.transform);
		NewButton("No", menu.BtnNo).transform.SetParent(menu.exitDialouge.transform);
		menu.exitDialouge.SetActive(false);
		NewButton("Play", menu.BtnPlay).AddComponent<ButtonEffect>();
		NewButton("RateUs", menu.BtnRateUs);
		GameObject bg = new GameObject("Background", typeof(Renderer));
		bg.GetComponent<Renderer>().sharedMaterial = background;
		bg.AddComponent<bgScrollling>().speed = 0.1f;
		new GameObject("collision", typeof(ParticleSystem), typeof(Renderer));
		new GameObject("partical1", typeof(ParticleSystem), typeof(Renderer));
		new GameObject("TapToPlay", typeof(tk2dTextMesh), typeof(BlinkEffect));
		GameObject points = new GameObject("Points", typeof(tk2dTextMesh));
		points.AddComponent<PointsScript>().point_text = points.GetComponent<tk2dTextMesh>();
	}

	static void Levels() {
		LevelsScript script = new GameObject("LevelSelect").AddComponent<LevelsScript>();
		script.levels = new GameObject("Levels", typeof(RectTransform));
		// Each lambda captures its own n, so clicking Level5 calls btnLevel(5).
		script.levelActive = Enumerable.Range(1, 12).Select(n => NewButton("Level" + n, () => script.btnLevel(n))).ToArray();
		script.locks = Enumerable.Range(1, 12).Select(n => new GameObject("Lock" + n)).ToArray();
		script.loadingMenu = new GameObject("Loading");
		script.filling = new GameObject("Filling");
		script.filling.transform.SetParent(script.loadingMenu.transform);
		script.loadingMenu.SetActive(false);
		script.left = NewButton("Left", script.BtnLeft);
		script.left.AddComponent<Image>();
		script.right = NewButton("Right", script.BtnRight);
		// Right starts disabled and at half alpha; Left starts usable.
		script.right.GetComponent<Button>().enabled = false;
		script.right.AddComponent<Image>().color = new Color(1, 1, 1, 0.5f);
		NewButton("Play", script.btnPlay);
		NewButton("Back", script.BtnBack);
		new GameObject("Arrow", typeof(ArrowEffect));
		new GameObject("LeftArrow", typeof(LeftArrowEffect)).transform.position = new Vector3(-3, 0, 0);
		new GameObject("DownArrow", typeof(DownArrowEffect)).transform.position = new Vector3(0, 2, 0);
	}

	static void GamePlay() {
		GameObject player = new GameObject("Player", typeof(vp_FPPlayerDamageHandler), typeof(HealthScript));
		for(int i = 1; i <= 3; i++)
			new GameObject("BodyPart" + i, typeof(CharacterJoint), typeof(Rigidbody), typeof(Collider)).transform.SetParent(player.transform);
		player.AddComponent<RagdollScript>().player = player;
		MinimapCamera minimap = new GameObject("Minimap").AddComponent<MinimapCamera>();
		minimap.player = player.transform;
		minimap.transform.position = new Vector3(0, 50, 0);
		RandomGeneration spawner = new GameObject("Spawner").AddComponent<RandomGeneration>();
		spawner.spawn_pos = Enumerable.Range(1, 3).Select(n => {
			Transform point = new GameObject("SpawnPoint" + n).transform;
			// Spawn points sit at x -10, 0 and 10, all at z 20.
			point.position = new Vector3(10 * n - 20, 0, 20);
			return point;
		}).ToArray();
		spawner.zombies = new[] { "Zombie1", "Zombie2" }.Select(name => new GameObject(name, typeof(Collider)) { tag = "Enemy" }).ToArray();
		// Prefabs are assets, not in the scene.
		GameObject.scene.RemoveAll(spawner.zombies.Contains);
		new GameObject("Bomb", typeof(vp_DamageHandler), typeof(NavMeshAgent)).AddComponent<LookForZombie>().wait = 3;
	}
}

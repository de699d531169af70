// Builds the game's two scenes in code, as the engine would load them from the scene files.
// Art is a blank placeholder: a plain Renderer or Texture2D.
using System;
using UnityEngine;

public static class scenes {

	/// <summary>
	/// Name of the scene last built, printed by the host's show command.
	/// </summary>
	public static string current;

	// platform: settings.platformVersion, as each build of the game fixes it
	public static void start(int platform) {
		// Clearing the engine first lets start run again on an empty world.
		Engine.reset();
		// This is set before any script runs, so their Awake and Start already see it.
		settings.platformVersion = platform;
		// Application.LoadLevel only records a name. At the end of that frame the engine drops
		// every object not kept and calls load with it.
		Engine.loader = load;
		load("menu");
		// This first step runs Awake and Start on the menu's scripts.
		Engine.Step();
	}

	static void load(string name) {
		Console.WriteLine("load " + name);
		current = name;
		// Any name but "menu" builds the playfield.
		if (name == "menu") menuScene();
		else playfield();
	}

	static void menuScene() {
		// The settings camera sits 20 units along x from the main one, and each button below is
		// parented to its camera.
		GameObject main = make("main camera", 0, 0), options = make("settings camera", 20, 0);
		button<startButton>("start", 0, 2, main);
		settingsButton s = button<settingsButton>("settings", 0, 1, main);
		s.mainCamera = main;
		s.settingsCamera = options;
		button<upgradeButton>("upgrade", 0, 0, main);
		button<moreGames>("more games", 0, -1, main);
		button<www>("www", 0, -2, main);
		backtomainmenu back = button<backtomainmenu>("back", 20, -2, options);
		back.mainCamera = main;
		back.settingsCamera = options;
		button<soundon>("sound on", 19, 1, options);
		button<soundoff>("sound off", 21, 1, options);
		button<controlsJoy>("joystick", 18, 0, options);
		button<controlsTilt>("tilt", 20, 0, options);
		button<keyboared>("keyboard", 22, 0, options);

		// settings gets the object carrying the TextMesh as its highScore.
		GameObject high = make("high score", 0, 3);
		high.AddComponent<TextMesh>();
		high.AddComponent<settings>().highScore = high;

		GameObject tank = make("menu tank", 0, -4);
		// The same tilt as the player tank, plus a 90 degree turn about y.
		tank.transform.rotation = Quaternion.Euler(270, 90, 0);
		tank.AddComponent<Renderer>();
		menuspintank spin = tank.AddComponent<menuspintank>();
		spin.rocket = shell("rocket", prefab("explosion"));
		spin.firePos = make("fire position", 0, -4, tank);

		make("ads", 0, 0).AddComponent<menu>();
	}

	static void playfield() {
		// Prefabs stay out of Engine.all, so they get no frames and show cannot list them. Scripts
		// get working copies through Instantiate.
		GameObject boom = prefab("explosion"), light = prefab("fire light");
		boom.AddComponent<AudioSource>();
		light.AddComponent<Light>();
		light.AddComponent<pointlightscript>();
		Rigidbody rocket = shell("rocket", boom), gravRocket = shell("grav rocket", boom);

		// Tagged "enemy" and given a box; only the copies that setupscene makes enter the scene.
		GameObject enemy = prefab("enemy tank", "enemy");
		enemy.AddComponent<Collider>();
		enemy.AddComponent<Rigidbody>();
		enemytank e = enemy.AddComponent<enemytank>();
		e.rocket = rocket;
		e.gravRocket = gravRocket;
		e.firelight = light;
		e.firePos = make("fire position", 0.4f, 0, enemy);
		// make put the fire position in Engine.all. Taking it out keeps the template's child out
		// of the scene, while it stays among the template's children, so each Instantiate copy
		// gets its own.
		Engine.all.Remove(e.firePos);

		// setupscene holds the enemy template and the two labels, which its Start publishes
		// through static fields.
		setupscene setup = make("setup", 0, 0).AddComponent<setupscene>();
		setup.enemy = e;
		setup.scoreLabel = text("score", "");
		setup.exitLabel = text("exit", "Exit");
		setup.exitLabel.gameObject.AddComponent<exitScript>();
		text("pause", "Pause").gameObject.AddComponent<pauseScript>();

		GameObject player = thing("player tank", 0, 0);
		player.transform.rotation = Quaternion.Euler(270, 0, 0);
		player.AddComponent<Rigidbody>();
		playercontroller p = player.AddComponent<playercontroller>();
		p.rocket = rocket;
		p.firePos = make("fire position", 0.4f, 0, player);
		p.firelight = light;
		p.explosion = boom;
		// Pads are pixel rectangles on the 960 by 640 screen: the fire button is 120 pixels
		// square, with its corner at (800, 40).
		p.fireButton = pad("fire button", 800, 40, 120);
		p.joyOuter = pad("joystick pad", 40, 40, 160);
		p.joyInner = pad("joystick knob", 90, 90, 60);
		p.joyInner.transform.position = new Vector3(0.125f, 0.1875f, 0);	// the pad's centre on the screen, 0..1
		p.emptyTex = new Texture2D { name = "health" };
		p.fullTex = new Texture2D { name = "damage" };

		// This fire object shares the player's fire position, so its shots start at the same
		// point.
		userFire fire = button<userFire>("fire", 0, 0, null);
		fire.rocket = rocket;
		fire.firePos = p.firePos;
		fire.tank = player;

		// The ground is 20 by 20 and one unit thick, lowered so its top is at y -0.5. Walls at z
		// ±10 and sides at x ±10 close the square.
		thing("ground", 0, 0, "ground", 20, 1, 20).transform.position = new Vector3(0, -1, 0);
		thing("north wall", 0, 10, "wall", 20, 2, 0.5f);
		thing("south wall", 0, -10, "wall", 20, 2, 0.5f);
		thing("east side", 10, 0, "side", 0.5f, 2, 20);
		thing("west side", -10, 0, "side", 0.5f, 2, 20);
		GameObject mine = thing("mine", 4, 4);
		// A trigger box, so the mine is entered rather than collided with.
		mine.GetComponent<Collider>().isTrigger = true;
		mine.AddComponent<mineScript>().explosion = boom;
		GameObject health = thing("health", -4, 4);
		health.AddComponent<AudioSource>();
		health.AddComponent<healthScript>();
		thing("target", 4, -4, "target").AddComponent<Rigidbody>();
	}

	// x and z on the ground
	static GameObject make(string name, float x, float z, GameObject parent = null) {
		var g = new GameObject(name);
		// The parent is set while the object still sits at the origin, so the position set next is
		// a world position.
		g.transform.parent = parent?.transform;
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	// something seen and touched: a renderer and a box
	static GameObject thing(string name, float x, float z, string tag = "Untagged", float width = 1, float height = 1, float depth = 1) {
		GameObject g = make(name, x, z);
		g.tag = tag;
		g.AddComponent<Renderer>();
		g.AddComponent<Collider>().size = new Vector3(width, height, depth);
		return g;
	}

	/// <summary>
	/// The y argument becomes thing's z. The camera is attached afterwards, and the parent setter
	/// keeps the world position, so buttons stay where they were placed.
	/// </summary>
	static T button<T>(string name, float x, float y, GameObject camera) where T : MonoBehaviour, new() {
		GameObject g = thing(name, x, y);
		g.transform.parent = camera?.transform;
		return g.AddComponent<T>();
	}

	// kept out of the scene, for Instantiate; only what is touched gets a box
	static GameObject prefab(string name, string tag = "Untagged") {
		GameObject g = make(name, 0, 0);
		g.tag = tag;
		g.AddComponent<Renderer>();
		// Removed right after make added it, which is why prefabs never join the scene.
		Engine.all.Remove(g);
		return g;
	}

	static Rigidbody shell(string name, GameObject explosion) {
		// Shells are tagged "rocket" and carry three things: a 0.2-unit trigger box, a
		// rocketScript that knows the explosion template, and a Rigidbody.
		GameObject g = prefab(name, "rocket");
		Collider box = g.AddComponent<Collider>();
		box.isTrigger = true;
		box.size = new Vector3(0.2f, 0.2f, 0.2f);
		g.AddComponent<rocketScript>().explosion = explosion;
		// The Rigidbody is returned because Instantiate on a component copies its whole object and
		// hands back the copy's matching component.
		return g.AddComponent<Rigidbody>();
	}

	static GUIText text(string name, string value) {
		// Labels sit at the origin; only their text and enabled state matter.
		GUIText t = make(name, 0, 0).AddComponent<GUIText>();
		t.text = value;
		return t;
	}

	static GUITexture pad(string name, float x, float y, float size) {
		GUITexture t = make(name, 0, 0).AddComponent<GUITexture>();
		// The inset is the pad's place on screen, which GUITexture.HitTest checks points against.
		t.pixelInset = new Rect(x, y, size, size);
		return t;
	}
}

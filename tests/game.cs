/*
 * Drives the whole game headlessly through text commands (mouse events, keys, touches, tilt, axes,
 * collisions and timed waits) and checks scenes, settings, saved preferences, printed ad and link
 * lines, and physics state afterwards. Every test begins with play, which wipes saved preferences
 * and captured output, seeds the random generator and clears pending damage before starting the
 * menu scene. This reset lets each test stand alone even though scenes, settings and the engine's
 * object list are static. Later commands in a test act on whatever state the earlier ones left.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game played through the start's scenes and commands: a test for each thing it does.
public class game {

	/// <summary>
	/// Holds everything the game prints; ad and link checks search this text.
	/// </summary>
	StringWriter output = new StringWriter();
	string printed => output.ToString();
	/// <summary>
	/// Splitting on the word gives one more piece than there are matches, so output with two
	/// interstitial lines yields 3 - 1 = 2.
	/// </summary>
	int shows() => printed.Split("interstitial").Length - 1;

	// the program started afresh on a platform, with no saved settings
	void play(int platform, params string[] lines) {
		// With no preferences file the start uses defaults, such as the high score of 1000 that
		// savedSettings expects.
		File.Delete("playerprefs.txt");
		output.GetStringBuilder().Clear();
		System.Console.SetOut(output);
		// A fixed seed keeps enemy move types, health restores and enemy firing the same on every
		// run, so the ranges asserted below hold.
		Random.InitState(7);
		// addDamage is static, so without this reset pending damage from an earlier test would
		// carry into the next.
		playercontroller.addDamage = 0;
		scenes.start(platform);
		run(lines);
	}

	/// <summary>
	/// Commands run strictly in order, so a wait finishes before the next event is sent.
	/// </summary>
	static void run(params string[] lines) { foreach (string line in lines) commands.run(line); }
	static GameObject find(string name) => GameObject.Find(name);
	static Renderer look(string name) => find(name).GetComponent<Renderer>();
	/// <summary>
	/// Uses the GUIText when the object has one, otherwise its TextMesh.
	/// </summary>
	static string text(string name) => find(name).GetComponent<GUIText>()?.text ?? find(name).GetComponent<TextMesh>().text;
	static bool shown(string name) => find(name).GetComponent<GUITexture>().enabled;
	/// <summary>
	/// Built from live objects only, so destroyed tanks drop out of the count.
	/// </summary>
	static enemytank[] tanks() => Engine.all.Select(g => g.GetComponent<enemytank>()).Where(t => t != null).ToArray();
	/// <summary>
	/// Matches tag or name, so both the "myRocket" tag and named objects like "mine" can be
	/// counted.
	/// </summary>
	static int count(string tag) => Engine.all.Count(g => g.tag == tag || g.name == tag);
	static Rigidbody body(string name) => find(name).GetComponent<Rigidbody>();
	static float heading(Component c) => c.transform.eulerAngles.y;

	[Fact]
	public void startAGame() {
		// Hovering turns the button green and leaving turns it white; a click starts at level 1
		// even though level 5 was set.
		play(0, "OnMouseEnter start");
		Assert.Equal(Color.green, look("start").material.color);
		run("OnMouseExit start");
		Assert.Equal(Color.white, look("start").material.color);
		settings.gameLevel = 5;
		run("OnMouseDown start");
		Assert.Equal(("playfield", 1), (scenes.current, settings.gameLevel));
		play(0, "key Return");
		Assert.Equal("playfield", scenes.current);
	}

	[Fact]
	public void settingsScreen() {
		play(0, "OnMouseDown settings");
		Assert.True(find("sound on") != null && find("start") == null);
		run("OnMouseDown back");
		Assert.True(find("sound on") == null && find("start") != null);
		// Escape on the settings screen goes back to the menu without quitting; only Escape on the
		// menu quits.
		run("OnMouseDown settings", "key Escape");
		Assert.NotNull(find("start"));
		Assert.False(Engine.quit);
		run("key Escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void controlScheme() {
		// The choice is written to the setting and to saved preferences at once, and the chosen
		// button turns green.
		play(0, "OnMouseDown settings", "OnMouseDown joystick");
		Assert.Equal((0, 0), (settings.controls, PlayerPrefs.GetInt("controls", -1)));
		Assert.Equal((Color.green, Color.white), (look("joystick").material.color, look("tilt").material.color));
		run("OnMouseDown tilt");
		Assert.Equal((1, 1), (settings.controls, PlayerPrefs.GetInt("controls", -1)));
		Assert.Equal((Color.white, Color.green), (look("joystick").material.color, look("tilt").material.color));
		Assert.False(look("keyboard").enabled);
		// Platform 2 starts on control scheme 2 and shows only the keyboard button.
		play(2, "OnMouseDown settings");
		Assert.Equal(2, settings.controls);
		Assert.Equal((false, false, true), (look("joystick").enabled, look("tilt").enabled, look("keyboard").enabled));
	}

	[Fact]
	public void sound() {
		// Sound off gives volume 0 and saves 0; sound on gives volume 1 and saves 1.
		play(0, "OnMouseDown settings", "OnMouseDown sound off");
		Assert.Equal((0f, 0), (AudioListener.volume, PlayerPrefs.GetInt("sound", -1)));
		Assert.Equal((Color.white, Color.green), (look("sound on").material.color, look("sound off").material.color));
		run("OnMouseDown sound on");
		Assert.Equal((1f, 1), (AudioListener.volume, PlayerPrefs.GetInt("sound", -1)));
		Assert.Equal((Color.green, Color.white), (look("sound on").material.color, look("sound off").material.color));
	}

	[Fact]
	public void savedSettings() {
		play(0, "OnMouseDown settings", "OnMouseDown sound off", "OnMouseDown back");
		// On platform 0 with no saved choice the controls default to 1.
		Assert.Equal((1, "High Score 1000"), (settings.controls, text("high score")));
		settings.controls = 0;	// saved only on quitting
		// Quitting saves sound off and controls 0, so the next start reads those back over the
		// in-memory values set afterwards, along with the 1500 high score.
		run("key Escape");
		PlayerPrefs.SetInt("high", 1500);
		settings.soundOn = true;
		settings.controls = 1;
		scenes.start(0);
		Assert.Equal((false, 0f, 0, "High Score 1500"), (settings.soundOn, AudioListener.volume, settings.controls, text("high score")));
	}

	[Fact]
	public void links() {
		play(0, "OnMouseDown upgrade", "OnMouseDown more games", "OnMouseDown www");
		Assert.Contains("open https://play.google.com/store/apps/details?id=com.bralavex.tankWarsPro", printed);
		Assert.Contains("open http://play.google.com/store/apps/developer?id=bralavex", printed);
		Assert.Contains("open http://bralavex.com", printed);
	}

	[Fact]
	public void linksPerPlatform() {
		// The expected store text for each platform index; null means the button prints no open
		// line there.
		string[] more = { "play.google", "play.google", null, "amazon", "amazon", "itunes", "itunes", "samsungapps", "samsungapps" };
		for (int platform = 0; platform < 9; platform++) {
			play(platform, "OnMouseDown more games");
			Assert.Equal(more[platform] != null, printed.Contains("open "));
			if (more[platform] != null) Assert.Contains(more[platform], printed);
			// The upgrade button is enabled only on platforms 0, 3 and 7, and on 7 its output
			// lacks the upgrade app's name.
			bool upgrade = platform == 0 || platform == 3 || platform == 7;
			Assert.Equal(upgrade, look("upgrade").enabled);
			if (upgrade) {
				run("OnMouseDown upgrade");
				Assert.Equal(platform != 7, printed.Contains("tankWarsPro"));
			}
		}
	}

	[Fact]
	public void ads() {
		play(0, "OnMouseDown start");
		Assert.Contains("ad: banner YOUR_ADMOB_BANNER_ID shown", printed);
		Assert.NotNull(find("ads"));
		// The flag is raised again after each wait because a request made before the gap has
		// passed brings no show. Here only the requests raised 20.1 s after the start, and again
		// after the last show, print an interstitial, giving one show and then two.
		menu.showAd = true;
		run("wait 19.9");
		Assert.DoesNotContain("interstitial", printed);
		run("wait 0.2");
		menu.showAd = true;
		run("wait 0.1");
		Assert.Contains("ad: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", printed);
		menu.showAd = true;
		run("wait 19.8");
		menu.showAd = true;
		run("wait 0.3");
		Assert.Equal(1, shows());
		menu.showAd = true;
		run("wait 0.1");
		Assert.Equal(2, shows());

		// Platform 3 uses its own ad ids and a longer gap. A request at 45.0 s shows nothing,
		// while one raised at 45.3 s does.
		play(3, "wait 44.9");
		Assert.Contains("ad: banner ###5 shown", printed);
		menu.showAd = true;
		run("wait 0.1");
		Assert.DoesNotContain("interstitial", printed);
		run("wait 0.3");
		menu.showAd = true;
		run("wait 0.1");
		Assert.Contains("ad: interstitial ca-a17 shown", printed);
	}

	[Fact]
	public void menuTank() {
		play(0);
		float low = 360, high = 0;
		bool fired = false;
		// 600 frames of 0.02 s watch the menu tank for 12 s; it sweeps between about 29 and 141
		// degrees and fires at least once.
		for (int i = 0; i < 600; i++) {
			run("wait 0.02");
			low = System.Math.Min(low, heading(find("menu tank").transform));
			high = System.Math.Max(high, heading(find("menu tank").transform));
			fired |= find("rocket") != null;
		}
		Assert.InRange(low, 29, 30);
		Assert.InRange(high, 140, 141);
		Assert.True(fired);
	}

	[Fact]
	public void levelFlow() {
		// Waiting 20.1 s on the menu first means an interstitial is due by the time the game
		// returns to the menu.
		play(0, "wait 20.1", "OnMouseDown start", "wait 0.02");
		PlayerPrefs.SetInt("high", 100);
		// Level 1 opens in state 1 with two tanks to kill; the high score of 100 written here is
		// what the final 200 must beat.
		Assert.Equal((1, 2, 2, "Score 0"), (setupscene.gameState, setupscene.tanksToKill, tanks().Length, text("score")));
		// Each pass taps the fire spot, lets one frame run, lifts the touch and lands the rocket;
		// the 0.4 s wait clears the fire delay so the second shot is allowed.
		for (int i = 0; i < 2; i++) run("touch 860 100 Began", "wait 0.02", "touch", "OnTriggerEnter myRocket > enemy", "wait 0.4");
		Assert.Equal(2, setupscene.gameState);
		// Two seconds in state 2 lead to level 2 with three tanks, and the 200 score carries over.
		run("wait 2");
		Assert.Equal((2, 1, 3, "Score 200"), (settings.gameLevel, setupscene.gameState, tanks().Length, text("score")));
		// A mine kills the player, and 4.2 s later the menu shows 200 as the new high score.
		run("OnTriggerEnter mine > player tank", "wait 4.2");
		Assert.Equal(("menu", "High Score 200"), (scenes.current, text("high score")));
		Assert.Contains("ad: interstitial YOUR_ADMOB_INTERSTITIAL_ID shown", printed);
	}

	[Fact]
	public void levelEndsAndHighScoreOnlyWhenBeaten() {
		play(2, "key Return");
		// Clearing the last level returns to the menu after 2.1 s instead of starting another
		// level.
		settings.gameLevel = settings.maxLevel;
		setupscene.gameState = 2;
		run("wait 2.1");
		Assert.Equal("menu", scenes.current);
		PlayerPrefs.SetInt("high", 300);
		// Dying with score 0 leaves the saved 300 untouched.
		run("key Return", "OnTriggerEnter mine > player tank", "wait 4.2");
		Assert.Equal(("menu", "High Score 300"), (scenes.current, text("high score")));
	}

	[Fact]
	public void driving() {
		play(2, "key Return", "axis Vertical 1", "wait 0.02");
		Assert.Equal(0.32f, body("player tank").velocity.x, 3);	// 0.8 thrust at most
		// A full right turn gives about 20 degrees in 0.1 s, and keyboard play shows no on-screen
		// controls.
		run("axis Vertical 0", "axis Horizontal 1", "wait 0.1");
		Assert.Equal(20, heading(find("player tank").transform), 1);
		Assert.False(shown("fire button") || shown("joystick pad") || shown("joystick knob"));

		// Tilt of (0.5, -0.3) turns the tank about 4 degrees in one frame and gives the same 0.32
		// speed as full keyboard thrust.
		play(0, "OnMouseDown start", "tilt 0.5 -0.3", "wait 0.02");
		Assert.Equal(4, heading(find("player tank").transform), 1);
		Assert.Equal(0.32f, ((System.Numerics.Vector3)body("player tank").velocity).Length(), 3);
		Assert.False(shown("joystick pad") || shown("joystick knob"));

		play(0, "OnMouseDown settings", "OnMouseDown joystick", "OnMouseDown back", "OnMouseDown start");
		// A dragged touch at (180, 150) shows the pad and moves the knob to (0.2, 0.225); lifting
		// the touch returns it to (0.125, 0.1875).
		run("touch 180 150 Moved", "wait 0.02");
		Assert.True(shown("fire button") && shown("joystick pad") && shown("joystick knob"));
		Assert.Equal(0.2f, find("joystick knob").transform.position.x, 3);
		Assert.Equal(0.225f, find("joystick knob").transform.position.y, 3);
		Assert.InRange(body("player tank").velocity.x, 0.18f, 0.19f);
		run("touch", "wait 0.02");
		Assert.Equal((0.125f, 0.1875f), (find("joystick knob").transform.position.x, find("joystick knob").transform.position.y));
	}

	[Fact]
	public void firing() {
		// The fire light dims over time and is gone by 1.1 s.
		play(2, "key Return", "key Space");
		Assert.Equal((1, 1), (count("myRocket"), count("fire light")));
		float first = find("fire light").GetComponent<Light>().intensity;
		run("wait 0.5");
		Assert.True(find("fire light").GetComponent<Light>().intensity < first);
		run("wait 0.6");
		Assert.Null(find("fire light"));
		// The key is down only in a 0.01 s frame shorter than a physics step and is released
		// before the next frame, yet a rocket still appears, so the press is kept until a step
		// runs.
		Input.down.Add(KeyCode.Space);
		Engine.Step(0.01f);	// a frame with no physics step
		Input.down.Clear();
		Engine.Step(0.01f);
		Assert.Equal(2, count("myRocket"));

		play(0, "OnMouseDown start", "touch 860 100 Began", "wait 0.5", "touch");
		Assert.Equal(1, count("myRocket"));
		// The on-screen fire creates a rocket faster than 9.9 along x.
		run("OnMouseDown fire");	// along the tank, not tagged as the player's
		Assert.Contains(Engine.all, g => g.tag == "rocket" && g.GetComponent<Rigidbody>().velocity.x > 9.9f);
	}

	[Fact]
	public void fireWaitsAndOnlyWhilePlaying() {
		// A second press at once is ignored; after 0.4 s one is accepted, and state 3 blocks
		// firing.
		play(2, "key Return", "key Space", "key Space");
		Assert.Equal(1, count("myRocket"));
		run("wait 0.4", "key Space");
		Assert.Equal(2, count("myRocket"));
		setupscene.gameState = 3;
		run("wait 0.4", "key Space");
		Assert.Equal(2, count("myRocket"));
	}

	[Fact]
	public void damageAndDeath() {
		play(2, "key Return");
		// Damage 0.5 draws the damage bar 80 wide as the last GUI draw.
		playercontroller.damage = 0.5f;
		run("wait 0.02");
		Assert.Equal(("damage", 80f), (GUI.drawn.Last().texture.name, GUI.drawn.Last().width));
		// Pending damage of 0.5 on top of 0.5 still leaves the game in state 1.
		playercontroller.addDamage = 0.5f;
		run("wait 0.02");
		Assert.Equal(1, setupscene.gameState);
		// At 0.995 the player dies: state 3, tank hidden, explosion made.
		playercontroller.damage = 0.995f;
		run("wait 0.02");
		Assert.Equal((3, false), (setupscene.gameState, look("player tank").enabled));
		Assert.NotNull(find("explosion"));

		play(2, "key Return");
		// Falling to y = -3 also counts as death within 2.1 s.
		find("player tank").transform.position = new Vector3(0, -3, 0);
		run("wait 2.1");
		Assert.Equal((3, false), (setupscene.gameState, look("player tank").enabled));
	}

	[Fact]
	public void enemyTanks() {
		play(2, "key Return", "wait 0.02");
		Assert.All(tanks(), t => Assert.InRange(t.moveType, 0, 3));
		// A tank below the field is removed within one frame of three physics steps, scoring 100.
		tanks()[1].transform.position = new Vector3(0, -3, 0);
		Engine.Step(0.06f);	// one frame of three physics steps
		Assert.Equal((1, 1, "Score 100"), (tanks().Length, setupscene.tanksToKill, text("score")));

		enemytank e = tanks()[0];
		Rigidbody rb = e.GetComponent<Rigidbody>();
		// Resets the tank at x = 5 with the given move type and heading and no velocity, so each
		// case starts alike.
		void place(int type, float heading) {
			e.moveType = type;
			e.transform.position = new Vector3(5, 0, 0);
			e.transform.rotation = Quaternion.Euler(270, heading, 0);
			rb.velocity = default;
		}
		// Type 1 turns from 90 to about 120 in 0.3 s.
		place(1, 90);	// the player is at 180
		run("wait 0.3");
		Assert.Equal(120, heading(e), 1);

		// Type 2 turns on the spot without moving.
		place(2, 0);
		run("wait 0.3");
		Assert.Equal((5f, 0f), (e.transform.position.x, e.transform.position.z));
		Assert.NotEqual(0, heading(e), 1);

		place(3, 0);
		// Type 3 keeps its heading on hitting the ground and turns to 180 after the north wall;
		// type 4 turns to 90 instead.
		run("OnCollisionEnter enemy > ground", "wait 0.5");
		Assert.Equal(0, heading(e), 1);
		run("OnCollisionEnter enemy > north wall", "wait 2");
		Assert.Equal(180, heading(e), 1);
		place(4, 0);
		run("OnCollisionEnter enemy > north wall", "wait 1");
		Assert.Equal(90, heading(e), 1);

		place(0, 0);	// the wanderer reverses on a wall
		run("wait 0.1");
		float ahead = rb.velocity.x;
		Assert.True(ahead > 0);
		// After hitting a side, the x velocity falls below what it was while driving ahead.
		run("OnCollisionEnter enemy > east side", "wait 0.1");
		Assert.True(rb.velocity.x < ahead);

		bool shell = false, grav = false;
		// Runs up to 2000 frames (40 s) until both kinds of enemy shell have appeared.
		for (int i = 0; i < 2000 && !(shell && grav); i++) {
			run("wait 0.02");
			shell |= Engine.all.Any(g => g.name == "rocket");
			grav |= Engine.all.Any(g => g.name == "grav rocket");
		}
		Assert.True(shell && grav);
	}

	[Fact]
	public void enemyFindsAWayOut() {
		play(2, "key Return", "wait 0.4");
		enemytank e = tanks()[0];
		e.moveType = 0;
		// Places a collider at the tank's height: front at +x, back at -x, right at -z and left at
		// +z of the origin.
		Collider block(float x, float z) {
			var g = new GameObject("block");
			g.transform.position = new Vector3(x, 5, z);
			return g.AddComponent<Collider>();
		}
		Collider front = block(1.2f, 0), right = block(0.4f, -1.2f), left = block(0.4f, 1.2f), back = block(-1.5f, 0);
		FieldInfo speed = typeof(enemytank).GetField("moveSpeed", BindingFlags.Instance | BindingFlags.NonPublic);
		FieldInfo turn = typeof(enemytank).GetField("turn", BindingFlags.Instance | BindingFlags.NonPublic);
		(int, float) bump(int moveSpeed, params Collider[] walls) {
			foreach (Collider c in new[] { front, right, left, back }) c.enabled = walls.Contains(c);
			e.transform.position = new Vector3(0, 5, 0);
			e.transform.rotation = Quaternion.Euler(270, 0, 0);
			speed.SetValue(e, moveSpeed);
			turn.SetValue(e, 0f);
			e.gameObject.SendMessage("OnCollisionStay", new Collision { gameObject = find("north wall") });
			return ((int)speed.GetValue(e), (float)turn.GetValue(e));
		}
		// Fully boxed in, it reverses with no turn. With one side open, it keeps going and turns
		// 0.2 toward the open left or -0.2 toward the open right. Backing into a block makes it
		// drive forward. With nothing blocked, a forward tank still reverses, and a reversing tank
		// keeps reversing and turns 0.2.
		Assert.Equal((-13, 0f), bump(13, front, left, right));
		Assert.Equal((13, 0.2f), bump(13, front, left));
		Assert.Equal((13, -0.2f), bump(13, front, right));
		Assert.Equal((13, 0f), bump(-13, back));
		Assert.Equal((-13, 0f), bump(13));
		Assert.Equal((-13, 0.2f), bump(-13));
	}

	[Fact]
	public void rockets() {
		play(2, "key Return", "key Space", "OnTriggerEnter myRocket > enemy");
		// A hit destroys the rocket and the enemy, scores 100 and leaves an explosion.
		Assert.Equal((1, 1, "Score 100", 0), (tanks().Length, setupscene.tanksToKill, text("score"), count("myRocket")));
		Assert.NotNull(find("explosion"));
		// The player's rocket survives an enemy rocket but is removed along with a target.
		run("wait 0.4", "OnMouseDown fire", "key Space", "OnTriggerEnter myRocket > rocket");
		Assert.Equal(1, count("myRocket"));
		run("OnTriggerEnter myRocket > target");
		Assert.Equal((0, 0), (count("myRocket"), count("target")));
		// The player's own rocket does no harm to its tank.
		run("wait 0.4", "key Space", "OnTriggerEnter myRocket > player tank");
		Assert.Equal((0, 0f), (count("myRocket"), playercontroller.damage));
		run("OnMouseDown fire", "OnTriggerEnter rocket > player tank");
		// An enemy rocket adds 0.6 damage, which moves into damage within 0.2 s.
		Assert.Equal(0.6f, playercontroller.damage + playercontroller.addDamage, 3);
		run("wait 0.2");
		Assert.Equal(0.6f, playercontroller.damage, 1);
		run("wait 0.4", "key Space", "wait 2.82");	// a key fires in the next physics step
		// A rocket still exists 2.82 s after firing and is gone 0.2 s later.
		Assert.Equal(1, count("myRocket"));
		run("wait 0.2");
		Assert.Equal(0, count("myRocket"));
	}

	[Fact]
	public void mines() {
		play(2, "key Return", "OnTriggerEnter mine > target");
		// A mine throws the target upward and hides itself at once; both are gone after 1.1 s.
		Assert.True(body("target").velocity.y > 0);
		Assert.False(look("mine").enabled || find("mine").GetComponent<Collider>().enabled);
		run("wait 1.1");
		Assert.Equal((0, 0), (count("target"), count("mine")));

		play(2, "key Return", "OnTriggerEnter mine > player tank");
		Assert.True(body("player tank").velocity.y > 0);
		// On the player, a mine adds 1.1 damage and disappears at once.
		Assert.Equal(1.1f, playercontroller.damage + playercontroller.addDamage, 3);
		Assert.Equal(0, count("mine"));
	}

	[Fact]
	public void healthPickUps() {
		play(2, "key Return");
		playercontroller.damage = 0.9f;
		run("OnCollisionEnter health > player tank");
		// From 0.9, a pick-up restores enough to land damage between 0.15 and 0.65; the pick-up is
		// gone within 0.5 s.
		Assert.InRange(playercontroller.damage, 0.15f, 0.65f);
		run("wait 0.5");
		Assert.Equal(0, count("health"));

		play(2, "key Return");
		playercontroller.damage = 0.1f;
		run("OnCollisionEnter health > player tank");
		// Restoring more than the current damage stops at 0.
		Assert.Equal(0, playercontroller.damage);

		// An enemy touching a pick-up also removes it.
		play(2, "key Return", "OnCollisionEnter health > enemy", "wait 0.3");
		Assert.Equal(0, count("health"));
	}

	[Fact]
	public void pauseAndExit() {
		play(2, "key Return");
		Assert.False(find("exit").GetComponent<GUIText>().enabled);
		// Escape pauses with time scale 0, so game time stands still and the exit text shows.
		run("key Escape");
		float paused = Time.time;
		run("wait 1");
		Assert.Equal((0f, paused, true), (Time.timeScale, Time.time, find("exit").GetComponent<GUIText>().enabled));
		run("OnMouseDown pause");
		Assert.Equal((1f, false), (Time.timeScale, find("exit").GetComponent<GUIText>().enabled));
		// Escape while playing goes to the menu, and leaving by either route restores time scale
		// 1.
		run("OnMouseDown pause", "key Escape");
		Assert.Equal(("menu", 1f), (scenes.current, Time.timeScale));

		play(2, "key Return", "OnMouseDown pause", "OnMouseDown exit");
		Assert.Equal(("menu", 1f), (scenes.current, Time.timeScale));
	}
}

// The start: sets the game going on the engine stand-in and reads typed commands, one a line.
using System;
using System.Linq;
using UnityEngine;

public static class commands {

	/// <summary>
	/// The only message names the default case accepts. The OnMouse ones are sent with no other
	/// object. The three contact ones need one, written after " &gt; ".
	/// </summary>
	static readonly string[] messages = { "OnMouseEnter", "OnMouseExit", "OnMouseDown", "OnCollisionEnter", "OnCollisionStay", "OnTriggerEnter" };

	// dotnet run --project host [-- PLATFORM]
	public static void Main(string[] args) {
		// The first argument picks the platform, and 0 is used when none is given. A non-number
		// makes int.Parse throw here, outside run's catch.
		scenes.start(args.Length > 0 ? int.Parse(args[0]) : 0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) run(line);
		// If input ran out first, quitting here still sends OnApplicationQuit to the scripts.
		if (!Engine.quit) Application.Quit();
	}

	public static void run(string line) {
		// A blank line leaves w empty, so w[0] throws IndexOutOfRangeException and the line is
		// reported as unreadable.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w[0]) {
			case "key": press(Enum.Parse<KeyCode>(w[1], true)); break;
			case "axis": Input.axes[w[1]] = float.Parse(w[2]); break;
			case "tilt": Input.acceleration = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0); break;
			case "touch":
				Input.touches = w.Length == 1 ? new Touch[0] : new[] { new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])), phase = Enum.Parse<TouchPhase>(w[3], true) } };
				break;
			// Seconds become 0.02 s frames, rounded: "wait 0.5" runs 25 steps. A quit during the
			// wait stops it early.
			case "wait": for (int i = (int)Math.Round(float.Parse(w[1]) / 0.02f); i > 0 && !Engine.quit; i--) Engine.Step(); break;
			case "show": show(); break;
			// Any other first word is taken as a message name, and the text after it, such as
			// "myRocket > enemy", names the target and the other object.
			default: message(w[0], line.Substring(line.IndexOf(w[0]) + w[0].Length).Trim()); break;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("cannot read: " + line);
		}
	}

	// down one frame, up the next
	static void press(KeyCode key) {
		// GetKeyDown sees the key in exactly one frame's Update, and GetKeyUp sees it in the next.
		Input.down.Add(key);
		Engine.Step();
		Input.down.Clear();
		Input.up.Add(key);
		Engine.Step();
		Input.up.Clear();
	}

	// the engine's mouse and contacts: MESSAGE NAME, or MESSAGE NAME > OTHER
	static void message(string name, string rest) {
		string[] parts = rest.Split(" > ");
		GameObject target = find(parts[0]), other = parts.Length > 1 ? find(parts[1]) : null;
		// A mouse message given an other object, or a contact message given none, counts as
		// unreadable.
		if (!messages.Contains(name) || name.StartsWith("OnMouse") != (other == null)) throw new FormatException();
		// OnTriggerEnter receives the other object's Collider, the collision messages get a
		// Collision naming it, and the mouse messages get nothing. One frame then runs.
		target.SendMessage(name, name == "OnTriggerEnter" ? other.GetComponent<Collider>() : other == null ? null : new Collision { gameObject = other });
		Engine.Step();
	}

	// by name or tag: "myRocket" is the player's rocket
	static GameObject find(string name) => Engine.all.FirstOrDefault(g => (g.name == name || g.tag == name) && g.activeInHierarchy) ?? throw new ArgumentException(name);

	static void show() {
		Console.WriteLine("scene " + scenes.current + ", sound volume " + AudioListener.volume);
		foreach (GameObject g in Engine.all.Where(g => g.activeInHierarchy)) {
			string s = g.name + " at " + g.transform.position + " heading " + Math.Round(g.transform.eulerAngles.y);
			// The colour prints as white, green or rgba values.
			if (g.GetComponent<Renderer>() is Renderer r) s += ", " + r.material.color + (r.enabled ? "" : ", hidden");
			if (g.GetComponent<TextMesh>() is TextMesh t) s += ", \"" + t.text + "\"";
			if (g.GetComponent<GUIText>() is GUIText u) s += ", \"" + u.text + "\"" + (u.enabled ? "" : ", hidden");
			if (g.GetComponent<GUITexture>() is GUITexture x && !x.enabled) s += ", hidden";
			Console.WriteLine(s);
		}
		// GUI.drawn holds only what OnGUI drew in the last frame, since each step clears it before
		// OnGUI.
		foreach (var d in GUI.drawn) Console.WriteLine("bar " + d.texture.name + " " + d.width + " px wide");
	}
}

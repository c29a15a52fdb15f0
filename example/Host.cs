// The console host: the part of the Unity engine that loads scenes, runs frames and turns the
// player's typed commands into input and trigger messages.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Runs the scene kept in GameObject.scene one frame at a time: the constructor resets the static
/// engine state and loads a scene, Run turns each typed command into input values or messages
/// followed by calls to Frame, and Status reports what those frames produced.
/// </summary>
public class Host {
	/// <summary>
	/// Fixed step added to Time.time after each frame; "wait 1" runs Math.Round(1 / 0.02) = 50
	/// frames.
	/// </summary>
	public const float DeltaTime = 0.02f;
	static readonly CultureInfo Invariant = CultureInfo.InvariantCulture;

	/// <summary>
	/// Behaviours that have had Start since the last load; each gets Start once per scene, even if
	/// it is disabled and enabled again later.
	/// </summary>
	readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	public Host (string scene = "Menu") {
		// These statics outlive any Host, so each new Host resets them before building its scene.
		Time.time = 0;
		Time.deltaTime = DeltaTime;
		Application.quitting = false;
		AudioSource.started.Clear();
		Load(scene);
	}

	public bool Quit { get { return Application.quitting; } }

	void Load (string scene) {
		// A copy is walked because Destroy removes the object from GameObject.scene at once.
		foreach (GameObject go in GameObject.scene.ToArray()) {
			UnityEngine.Object.Destroy(go);
		}
		started.Clear();
		Application.loadedLevelName = scene;
		Scenes.Build(scene);
	}

	// One frame: Start on new behaviours, the input's messages, then Update, LateUpdate and OnGUI.
	public void Frame (Action events = null) {
		// Running returns a list made before the loop, so a behaviour created during a Start gets
		// its own Start only on the next frame.
		foreach (MonoBehaviour behaviour in Running(false)) {
			started.Add(behaviour);
			behaviour.Message("Start");
		}
		// The command's messages come after Start and before Update, so Update already sees a
		// click or trigger in the same frame.
		events?.Invoke();
		GUI.labels.Clear();
		foreach (string message in new[] { "Update", "LateUpdate", "OnGUI" }) {
			// Running is recomputed for each message, so a behaviour disabled in Update gets no
			// LateUpdate or OnGUI.
			foreach (MonoBehaviour behaviour in Running(true)) {
				behaviour.Message(message);
			}
		}
		// Key-ups and the mouse button last one frame, which is why Drag sets mouseHeld again
		// before each of its frames.
		Input.keysUp.Clear();
		Input.mouseDown = Input.mouseHeld = false;
		Time.time += DeltaTime;
		// LoadLevel only records the name; the scene changes after the whole frame, and one more
		// frame then runs so the new scene's Start and Update are done before Status is read.
		string level = Application.levelToLoad;
		if (level != null) {
			Application.levelToLoad = null;
			Load(level);
			Frame();
		}
	}

	List<MonoBehaviour> Running (bool hasStarted) {
		return GameObject.scene.ToArray().SelectMany(go => go.GetComponents<MonoBehaviour>())
			.Where(b => b && b.enabled && b.gameObject.activeInHierarchy && started.Contains(b) == hasStarted).ToList();
	}

	// The object of that name, an active one first.
	public static GameObject Find (string name) {
		return GameObject.Find(name) ?? GameObject.scene.Find(go => go.name == name);
	}

	public string Run (string line) {
		// Empty entries are dropped, so extra spaces are ignored and a name is rejoined with
		// single spaces: "click  Main   Menu" looks for "Main Menu".
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return "";
		}
		string rest = string.Join(" ", words.Skip(1));
		switch (words[0]) {
		case "click":
			return Touch(rest, go => Frame(() => go.SendMessage("OnMouseUp")));
		case "drag":
			// The last word is the direction and the words between it and "drag" the name: "drag
			// face left" drags face by -10.
			string direction = words[words.Length - 1];
			if (direction != "left" && direction != "right") {
				return "drag NAME left|right";
			}
			return Touch(string.Join(" ", words.Skip(1).SkipLast(1)), go => Drag(go, direction == "left" ? -10 : 10));
		case "enter":
			return Touch(rest, go => Trigger(go, "OnTriggerEnter"));
		case "leave":
			return Touch(rest, go => Trigger(go, "OnTriggerExit"));
		case "key":
			KeyCode key;
			if (!Enum.TryParse(rest, out key)) {
				return "no key " + rest;
			}
			Input.keysUp.Add(key);
			Frame();
			return Status();
		case "wait":
			float seconds;
			if (!float.TryParse(rest, NumberStyles.Float, Invariant, out seconds)) {
				return "wait SECONDS";
			}
			// Rounded to whole frames and stopped early once a frame quits; "wait 0.01" gives
			// Math.Round(0.5) = 0, so no frame runs.
			for (int i = 0; i < Math.Round(seconds / DeltaTime) && !Quit; i++) {
				Frame();
			}
			return Status();
		case "move":
			// A word that is not a number becomes NaN, so the check below rejects bad numbers and
			// wrong counts together.
			float[] xyz = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, Invariant, out float v) ? v : float.NaN).ToArray();
			if (xyz.Length != 3 || xyz.Any(float.IsNaN) || !Find("Player")) {
				return "move X Y Z, in a level";
			}
			Find("Player").transform.position = new Vector3(xyz[0], xyz[1], xyz[2]);
			Frame();
			return Status();
		case "show":
			GameObject shown = Find(rest);
			return shown ? Show(shown) : "no object named " + rest;
		default:
			return "unknown command: " + words[0];
		}
	}

	// Runs the command's frames on an active object of that name.
	string Touch (string name, Action<GameObject> act) {
		GameObject go = Find(name);
		if (!go) {
			return "no object named " + name;
		}
		// Find can return an inactive object through its fallback; these commands act only on
		// active ones.
		if (!go.activeInHierarchy) {
			return name + " is not active";
		}
		act(go);
		return Status();
	}

	void Drag (GameObject go, float dx) {
		// Three frames: the button goes down at (400, 300), the pointer moves by dx while held,
		// then OnMouseUp is sent; mouseDown holds only in the first, as Frame clears it.
		Input.mousePosition = new Vector3(400, 300, 0);
		Input.mouseDown = Input.mouseHeld = true;
		Frame(() => go.SendMessage("OnMouseOver"));
		Input.mousePosition = new Vector3(400 + dx, 300, 0);
		Input.mouseHeld = true;
		Frame(() => go.SendMessage("OnMouseOver"));
		Frame(() => go.SendMessage("OnMouseUp"));
	}

	// The Player walks into or out of the object's trigger, when its collider is on.
	void Trigger (GameObject go, string message) {
		GameObject player = Find("Player");
		// On failure the note goes to the console, no frame runs, and Touch still returns Status.
		if (!player || !go.collider || !go.collider.enabled) {
			Console.WriteLine(go.name + " has no trigger on");
			return;
		}
		Frame(() => {
			// Both sides get the message in one frame, each with the other's collider.
			go.SendMessage(message, player.collider);
			player.SendMessage(message, go.collider);
		});
	}

	// What the player sees and hears: the scene, the face, the clips started and the labels drawn.
	public string Status () {
		string status = "[" + Application.loadedLevelName + "]";
		GameObject face = GameObject.Find("face");
		if (face) {
			int current = face.GetComponent<rotateCube>().currentFace;
			status += " face " + current + " (" + ((rotateCube.FACEINDEX)current).ToString().ToLower() + ")";
		}
		status += Screen.showCursor ? ", cursor shown" : "";
		if (AudioSource.started.Count > 0) {
			status += "\n  plays: " + string.Join(", ", AudioSource.started.Select(clip => clip.name));
			// Cleared once reported, so each started clip appears in one Status only.
			AudioSource.started.Clear();
		}
		if (GUI.labels.Count > 0) {
			status += "\n  screen: " + string.Join("; ", GUI.labels);
		}
		return Quit ? status + "\n  quit" : status;
	}

	static string Show (GameObject go) {
		Transform t = go.transform;
		string text = go.name + (go.activeInHierarchy ? ": active" : ": inactive") + ", position " + t.position
			+ ", rotation " + t.rotation.eulerAngles + ", scale " + t.localScale;
		// Each component shows its enabled switch, if it has one, then its public instance fields.
		foreach (Component component in go.GetComponents<Component>().Where(c => !(c is Transform))) {
			List<string> values = new List<string>();
			if (component is Behaviour behaviour) {
				values.Add("enabled " + behaviour.enabled);
			}
			foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				values.Add(field.Name + " " + Format(field.GetValue(component)));
			}
			text += "\n  " + component.GetType().Name + ": " + string.Join(", ", values);
		}
		return text;
	}

	static string Format (object value) {
		if (value is UnityEngine.Object obj) {
			return obj ? obj.name : "none";
		}
		// Strings are excluded because a string is itself a sequence of characters; other
		// collections print their items recursively, e.g. "[music happy, music sad]".
		if (value is System.Collections.IEnumerable items && !(value is string)) {
			return "[" + string.Join(", ", items.Cast<object>().Select(Format)) + "]";
		}
		return value == null ? "none" : Convert.ToString(value, Invariant);
	}
}

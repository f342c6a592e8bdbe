// The player stand-in: opens scene 0, runs frames and takes typed commands, one a line, printing
// what each changed. The scenes are built in Scenes.cs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CnControls;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets._2D;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Runs one text command at a time against the loaded scene, then prints the lines of State that
/// the command removed or added. _exits carries collision exits from Hit over to the next frame.
/// </summary>
public static class Host {
	/// <summary>
	/// Holds one callback per Hit, each sending OnCollisionExit2D to both objects; the frame loop
	/// runs each one once and then drops it.
	/// </summary>
	static List<Action> _exits = new List<Action>();

	/// <summary>
	/// The loop ends at the end of input or once Player.quit is set, for instance by
	/// Application.Quit inside a frame.
	/// </summary>
	public static void Main() {
		Start();
		string line;
		while (!Player.quit && (line = Console.ReadLine()) != null) Run(line);
	}

	public static void Start() {
		// Scenes.Build is handed to Player before any load command runs.
		Player.build = Scenes.Build;
		Run("load 0");
	}

	public static void Run(string line) {
		// RemoveEmptyEntries makes "frame  3" split into ["frame", "3"]. A blank line returns
		// before any snapshot is taken.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		// This snapshot is taken before the command runs, so the diff at the end shows only what
		// the command changed. Show, prefs and the usage text return early and print no diff.
		List<string> before = State(null);
		try {
			switch (w[0]) {
				case "load": Player.Load(int.Parse(w[1])); break;
				case "frame":
					// With no count this runs one frame. "frame 5" stops early if a frame sets
					// Player.quit.
					for (int i = w.Length > 1 ? int.Parse(w[1]) : 1; i > 0 && !Player.quit; i--) {
						Player.Frame();
						// A contact lasts one frame.
						foreach (Action exit in _exits.ToArray()) { _exits.Remove(exit); exit(); }
					}
					break;
				case "press": CnInputManager.Press(w[1]); break;
				case "release": CnInputManager.Release(w[1]); break;
				// Touches pile up across touch commands until untouch clears them all.
				case "touch": Input.touches = Input.touches.Append(new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) }).ToArray(); break;
				case "untouch": Input.touches = new Touch[0]; break;
				case "click":
					Button button = Find(w[1]).GetComponent<Button>();
					// A button that is not interactable gets no onClick, just as a disabled button
					// would get none in the game.
					if (button.interactable) button.onClick.Invoke(); else Console.WriteLine(w[1] + " is not interactable");
					break;
				// "call Sound SoundOptions.ChangeSound" gives target ["SoundOptions",
				// "ChangeSound"] and no argument.
				case "call": Call(Find(w[1]), w[2].Split('.'), w.Length > 3 ? w[3] : null); break;
				case "hit": Hit(Find(w[1]), Find(w[2]), float.Parse(w[3])); break;
				case "trigger": Trigger(Find(w[1]), Find(w[2])); break;
				case "show": foreach (string s in State(w.Length > 1 ? Find(w[1]) : null)) Console.WriteLine(s); return;
				case "prefs": foreach (string s in State(null).Where(s => s.StartsWith("pref "))) Console.WriteLine(s); return;
				default: Console.WriteLine("commands: load N, frame [N], press/release NAME, touch X Y, untouch, click OBJECT, call OBJECT Component.Method [ARG], hit OBJECT OTHER SPEED, trigger OBJECT OTHER, show [OBJECT], prefs"); return;
			}
		} catch (Exception e) {
			// A missing word, a bad number or a throwing handler all land here. The diff below
			// still runs, so any change made before the throw is printed.
			Console.WriteLine("cannot: " + e.Message);
		}
		List<string> after = State(null);
		// Except is a set difference, so duplicate lines count once. A changed object shows as a
		// "-" line for the old state and a "+" line for the new one.
		foreach (string s in before.Except(after)) Console.WriteLine("- " + s);
		foreach (string s in after.Except(before)) Console.WriteLine("+ " + s);
	}

	// The first active scene object of that name or path end (Stickman1(Clone)/Head), depth first.
	public static GameObject Find(string name) {
		foreach (GameObject root in Player.roots.ToArray())
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
				if (("/" + Path(t)).EndsWith("/" + name)) return t.gameObject;
		// Run catches this and prints "cannot: ...".
		throw new ArgumentException("no active object " + name);
	}

	static string Path(Transform t) {
		return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
	}

	// A UI event wired as in the editor: ARG is an int, a bool, an object's name or text.
	static void Call(GameObject g, string[] target, string arg) {
		// The component is matched by its short type name. First throws if there is none, and Run
		// reports that.
		Component c = g.GetComponents<Component>().First(k => k.GetType().Name == target[0]);
		MethodInfo m = c.GetType().GetMethod(target[1]);
		object[] args = new object[0];
		if (arg != null) {
			// Only the first parameter is converted. For example, "3" for an int parameter becomes
			// 3, and for a GameObject parameter the text goes through Find. Any other type
			// receives the raw text.
			Type type = m.GetParameters()[0].ParameterType;
			args = new[] { type == typeof(int) ? int.Parse(arg) : type == typeof(bool) ? bool.Parse(arg) : type == typeof(GameObject) ? Find(arg) : (object)arg };
		}
		m.Invoke(c, args);
	}

	// OBJECT's body gets the speed, falling onto OTHER; both get the collision.
	static void Hit(GameObject a, GameObject b, float speed) {
		Collider2D ca = a.GetComponent<Collider2D>(), cb = b.GetComponent<Collider2D>();
		// Once ignored, the pair gets no velocity, no messages and no queued exit.
		if (Physics2D.GetIgnoreCollision(ca, cb)) { Console.WriteLine("collision ignored"); return; }
		Rigidbody2D body = a.GetComponent<Rigidbody2D>();
		// A speed of 5 sets the body's velocity to (0, -5). An object without a Rigidbody2D still
		// gets the messages.
		if (body != null) body.velocity = new Vector2(0f, -speed);
		// Both collisions use a's position as the contact point. The normals point in opposite
		// directions: a sees up, and b sees down.
		Collision2D ab = new Collision2D { gameObject = b, collider = cb, contacts = new[] { new ContactPoint2D { point = a.transform.position, normal = Vector2.up } } };
		Collision2D ba = new Collision2D { gameObject = a, collider = ca, contacts = new[] { new ContactPoint2D { point = a.transform.position, normal = new Vector2(0f, -1f) } } };
		// Enter and Stay each go to a first and then to b, all inside this one command.
		foreach (string m in new[] { "OnCollisionEnter2D", "OnCollisionStay2D" }) { Player.Send(a, m, ab); Player.Send(b, m, ba); }
		_exits.Add(() => { Player.Send(a, "OnCollisionExit2D", ab); Player.Send(b, "OnCollisionExit2D", ba); });
	}

	// OBJECT enters OTHER's trigger.
	static void Trigger(GameObject a, GameObject b) {
		foreach (string m in new[] { "OnTriggerEnter2D", "OnTriggerStay2D" }) {
			// Each side receives the other's collider. No OnTriggerExit2D is ever queued.
			Player.Send(a, m, b.GetComponent<Collider2D>());
			Player.Send(b, m, a.GetComponent<Collider2D>());
		}
	}

	// One line an active object (or only under one), then the engine's globals and saved keys.
	public static List<string> State(GameObject only) {
		List<string> lines = new List<string>();
		// When an object is given, only its own subtree is listed, and the globals and prefs are
		// left out.
		foreach (GameObject root in only != null ? new[] { only } : Player.roots.ToArray())
			foreach (Transform t in root.GetComponentsInChildren<Transform>())
				lines.Add(Path(t) + string.Concat(t.gameObject.GetComponents<Component>().Select(Describe)));
		if (only != null) return lines;
		lines.Add("time scale " + Time.timeScale + ", sound volume " + AudioListener.volume + ", scene " + Application.loadedLevel);
		// The "pref " prefix is what the prefs command filters on.
		if (File.Exists(Player.prefsFile)) lines.AddRange(File.ReadAllLines(Player.prefsFile).Select(s => "pref " + s));
		return lines;
	}

	static string Describe(Component c) {
		// Positions appear only for objects with a Rigidbody2D or a Camera, so the diff stays free
		// of static objects.
		if (c is Transform) return c.GetComponent<Rigidbody2D>() != null || c.GetComponent<Camera>() != null ? " at " + c.transform.position : "";
		if (c is Text text) return " text \"" + text.text + "\"";
		if (c is Image i) return " image " + (i.sprite == null ? "" : i.sprite.name) + (i.color.ToString() == Color.white.ToString() ? "" : " " + i.color) + (i.fillAmount < 1f ? " fill " + i.fillAmount.ToString("0.##") : "") + (i.enabled ? "" : " off");
		if (c is Button b) return b.interactable ? " button" : " button(off)";
		if (c is WheelJoint2D w) return " motor " + w.motor.motorSpeed + "/" + w.motor.maxMotorTorque + (w.useMotor ? " on" : " off") + (w.enabled ? "" : " joint off");
		if (c is Behaviour j && (c is Joint2D || c is Animator || c is Camera2DFollow)) return " " + c.GetType().Name + (j.enabled ? "" : " off");
		if (c is Rigidbody2D r) return " velocity " + r.velocity + (r.isKinematic ? " kinematic" : "") + (r.constraints != RigidbodyConstraints2D.None ? " " + r.constraints : "");
		if (c is AudioSource a) return " audio pitch " + a.pitch.ToString("0.##") + (a.mute ? " muted" : "");
		if (c is VignetteAndChromaticAberration v) return " vignette " + v.intensity.ToString("0.##");
		if (c is PolygonCollider2D pc) return " polygon collider " + pc.pathCount + " path(s), " + pc.sharedMaterial.name;
		if (c is ParticleSystem ps) return " particles speed " + ps.main.simulationSpeed.ToString("0.##");
		if (c is SpriteRenderer sr) return " sprite " + (sr.sprite == null ? "" : sr.sprite.name) + " " + sr.color;
		// A component type from any assembly other than Host's and Player's is listed by name with
		// its plain values. One from either of those assemblies adds nothing.
		if (c.GetType().Assembly != typeof(Host).Assembly && c.GetType().Assembly != typeof(Player).Assembly) return " " + c.GetType().Name + Fields(c);
		return "";
	}

	// A game script's public plain values.
	static string Fields(Component c) {
		List<string> values = new List<string>();
		// DeclaredOnly leaves out inherited members, such as those of MonoBehaviour.
		foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly)) {
			object v = null;
			try {
				if (m is FieldInfo f) v = f.GetValue(c);
				else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) v = p.GetValue(c);
			} catch (TargetInvocationException) { }
			// Only int, bool, string and float values are listed; a float of 0.333 shows as
			// "0.33".
			if (v is int || v is bool || v is string) values.Add(m.Name + "=" + v);
			else if (v is float x) values.Add(m.Name + "=" + x.ToString("0.##"));
		}
		// The result reads like "(live=True sleep=False)", or is empty when there is no plain
		// value.
		return values.Count == 0 ? "" : "(" + string.Join(" ", values) + ")";
	}
}

/*
 * Runs the game without a screen, driven by text. Main points Application.dataPath at the src
 * folder, builds the scene with Scene.Build, then hands each standard-input line to Host.Do until
 * input ends or Do returns false. Do splits a line into words and maps the first word to a press,
 * a frame step, a click, a contact, a message or a printout. Each object it needs is resolved by
 * path through Find. The paused flag is the only state Host keeps from one line to the next, and
 * Show prints what the scene displays so a run can be checked from its output.
 */
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// The host: plays Unity's part. Builds the scene, then takes one action a line from standard input
/// and prints what happened.
/// </summary>
public static class Program
{
	public static void Main()
	{
		// Set first, ahead of Scene.Build, which itself loads the scene and runs a frame.
		Application.dataPath = Assets();
		Scene.Build();
		string line;
		// Do does all the work; the loop stops at end of input, where ReadLine gives null, or once
		// quit makes Do return false.
		while ((line = Console.ReadLine()) != null && Host.Do(line)) {
		}
	}

	// The src folder plays the part of Unity's Assets folder.
	static string Assets()
	{
		// Walks up from the build output folder one parent at a time until a folder holding
		// src/Game.csproj turns up; from repo/example/bin/Debug it would stop at repo.
		for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent) {
			if (File.Exists(Path.Combine(dir.FullName, "src", "Game.csproj"))) {
				return Path.Combine(dir.FullName, "src");
			}
		}
		// If no ancestor has the project, it falls back to src under the current working folder,
		// whether or not that exists.
		return Path.GetFullPath("src");
	}
}

public static class Host
{
	/// <summary>
	/// Flipped by each pause action, and its new value is what OnApplicationPause receives, so the
	/// first pause sends true.
	/// </summary>
	static bool paused;

	/// <summary>
	/// Runs one action; false once the player quits.
	/// </summary>
	public static bool Do(string line)
	{
		// A null separator array splits on any whitespace and empty entries are dropped, so "press
		// 10 20" with two spaces still yields three words.
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with # are skipped without an echo and keep the loop
		// running.
		if (w.Length == 0 || w[0].StartsWith("#")) {
			return true;
		}
		Console.WriteLine("> " + line.Trim());
		try {
			switch (w[0]) {
			case "frames":
				Engine.Frames(int.Parse(w[1]));
				break;
			case "press":
				// Runs one frame so scripts see the down event; the pointer stays held until a
				// release action.
				Input.Press(Number(w[1]), Number(w[2]));
				Engine.Frame();
				break;
			case "release":
				Input.Release();
				Engine.Frame();
				break;
			// Two frames: the press is down in the first and the release in the second, so down
			// and up never land in the same frame.
			case "tap":
				Input.Press(Number(w[1]), Number(w[2]));
				Engine.Frame();
				Input.Release();
				Engine.Frame();
				break;
			case "click":
				// A missing object and an object without tk2dUIItem both end in "no button".
				tk2dUIItem item = Find(w[1]) == null ? null : Find(w[1]).GetComponent<tk2dUIItem>();
				if (item == null) {
					Console.WriteLine("no button " + w[1]);
				} else {
					item.Click();
					Engine.Frame();
				}
				break;
			case "touch":
				if (!Engine.Trigger(Find(w[1]), Find(w[2]))) {
					Console.WriteLine("no contact");
				}
				break;
			case "hit":
				if (!Engine.Collide(Find(w[1]), Find(w[2]))) {
					Console.WriteLine("no contact");
				}
				break;
			case "key":
				// Enum.Parse throws ArgumentException on an unknown key name, which the catch
				// below reports as a bad action.
				Input.KeyUp((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
				Engine.Frame();
				break;
			case "send":
				// Words from the fourth on are joined back with single spaces as the argument;
				// with only three words the argument is null.
				Send(Find(w[1]), w[2], w.Length > 3 ? string.Join(" ", w, 3, w.Length - 3) : null);
				break;
			case "pause":
				paused = !paused;
				ToAll("OnApplicationPause", paused);
				break;
			case "quit":
				// Tells every object, then returns false so Main stops reading.
				ToAll("OnApplicationQuit", null);
				return false;
			case "show":
				Show();
				break;
			default:
				Console.WriteLine("unknown action " + w[0]);
				break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("bad action: " + e.Message);
		}
		return true;
	}

	/// <summary>
	/// An active object by name; A/B is the child B of A. \u001C and the like stand for the
	/// characters they name.
	/// </summary>
	public static GameObject Find(string path)
	{
		// Regex.Unescape turns escapes typed in the path back into the real characters, the
		// inverse of the escaping Show applies to names.
		string[] names = Regex.Unescape(path).Split('/');
		// Only the first name is looked up globally; each later name must be an active direct
		// child of the previous match.
		GameObject go = GameObject.Find(names[0]);
		// A missing step leaves go null and ends the loop, so "A/B/C" with no B under A returns
		// null.
		for (int i = 1; i < names.Length && go != null; i++) {
			Transform t = go.transform;
			go = null;
			for (int c = 0; c < t.childCount; c++) {
				// When several active children share a name, the last one wins, because the loop
				// keeps overwriting go.
				if (t.GetChild(c).name == names[i] && t.GetChild(c).gameObject.activeInHierarchy) {
					go = t.GetChild(c).gameObject;
				}
			}
		}
		return go;
	}

	// Unity's SendMessage, the text turned into the method's parameter type.
	static void Send(GameObject go, string method, string text)
	{
		if (go == null) {
			Console.WriteLine("no object");
			return;
		}
		object value = text;
		// Scans every method of every behaviour for one with this name and one parameter, and
		// converts the text to that parameter's type; if several match, the last one scanned sets
		// the type.
		foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
			foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (m.Name == method && m.GetParameters().Length == 1 && text != null) {
					value = Convert(text, m.GetParameters()[0].ParameterType);
				}
			}
		}
		go.SendMessage(method, value);
	}

	static object Convert(string text, Type type)
	{
		// Vectors are written as x,y or x,y,z, and z defaults to 0; for a Vector2 target z is
		// dropped, so "3,4" gives (3,4,0) and then (3,4).
		if (type == typeof(Vector3) || type == typeof(Vector2)) {
			string[] v = text.Split(',');
			Vector3 p = new Vector3(Number(v[0]), Number(v[1]), v.Length > 2 ? Number(v[2]) : 0);
			return type == typeof(Vector3) ? (object)p : (Vector2)p;
		}
		// Other types go through Convert.ChangeType with the invariant culture, so "1.5" reads the
		// same on any locale; a bad number text raises FormatException, which Do catches.
		return type == typeof(string) ? text : System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static void ToAll(string message, object value)
	{
		foreach (GameObject go in Engine.Objects) {
			// DontRequireReceiver lets objects without the handler ignore the message.
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}
	}

	static float Number(string text)
	{
		// With the invariant culture the decimal separator is always a dot, whatever the machine's
		// locale.
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// The open level and every active object that shows something: sprite, position, scale, turn and
	/// hp; every text.
	/// </summary>
	public static void Show()
	{
		Console.WriteLine("time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " timeScale " + Time.timeScale);
		foreach (GameObject go in Engine.Objects) {
			tk2dBaseSprite sprite = go.GetComponent<tk2dBaseSprite>();
			tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
			ParticleSystem ps = go.GetComponent<ParticleSystem>();
			CameraFade fade = go.GetComponent<CameraFade>();
			// Direct children of PlayBg count as level objects and are printed even without a
			// sprite, text, particles, fade or camera.
			bool level = go.transform.parent != null && go.transform.parent.name == "PlayBg";
			// Inactive objects are always skipped.
			if (!go.activeInHierarchy || !level && sprite == null && text == null && ps == null && fade == null && go.GetComponent<Camera>() == null) {
				continue;
			}
			string line = Regex.Replace((go.transform.parent == null ? "" : go.transform.parent.name + "/") + go.name, @"\p{Cc}", c => "\\u" + ((int)c.Value[0]).ToString("X4"));
			// A text object prints only its text, not its position.
			if (text != null) {
				Console.WriteLine(line + " text \"" + text.text + "\"");
				continue;
			}
			if (sprite != null) {
				// Names the sprite by indexing the collection's names with spriteId.
				line += " sprite " + sprite.collection[sprite.spriteId];
			}
			line += " pos " + go.transform.position + " scale " + go.transform.localScale;
			// turn appears only for a nonzero z rotation, rounded to whole degrees.
			if (go.transform.eulerAngles.z != 0) {
				line += " turn " + go.transform.eulerAngles.z.ToString("F0", CultureInfo.InvariantCulture);
			}
			HeroLevel2 h = go.GetComponent<HeroLevel2>();
			Monster1 m = go.GetComponent<Monster1>();
			if (h != null) {
				line += " fish " + h.ft + " hp " + h.hp + (h.isPoison ? " poisoned" : "");
			}
			if (m != null) {
				line += " monster " + m.mt + " hp " + m.hp;
			}
			if (ps != null) {
				line += " particles " + ps.particleCount + (ps.isPlaying ? " playing" : " stopped") + (ps.renderer.material == null ? "" : " " + ps.renderer.material.name);
			}
			if (fade != null) {
				line += " fade " + fade.amount.ToString("F2", CultureInfo.InvariantCulture);
			}
			Console.WriteLine(line);
		}
	}
}

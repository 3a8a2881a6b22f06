// The start: plays the host's part. It installs the app under its manifest's package name, builds and
// loads the scene, then steps frames and reads a player's typed commands, one a line.
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using StandIn;
using UnityEngine;

/// <summary>
/// Each typed command is turned into host calls and then advances the game by whole frames of
/// Frame. No command returns until its frames have run, so the next line always sees the result of
/// the one before.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every duration in seconds becomes a frame count by dividing by this step. For example, "wait
	/// 1" runs 30 frames.
	/// </summary>
	const float Frame = 1f / 30f;

	public static int Main(string[] args)
	{
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		return Run(args, Console.In);
	}

	public static int Run(string[] args, TextReader input)
	{
		string data = "data";
		// Options are read in pairs, and a trailing option with no value fails the loop test and
		// is passed over. Any unknown option prints the usage and ends with exit code 2 before
		// anything is built.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			string value = args[i + 1];
			switch (args[i]) {
			case "--data": data = value; break;
			// A value that is not a number throws here, outside the command loop's catch.
			case "--seed": UnityEngine.Random.seed = int.Parse(value); break;
			case "--lang": Activity.language = value; break;
			// Only the exact value "desktop" selects the Linux player; any other value selects
			// Android.
			case "--platform": Host.SetPlatform(value == "desktop" ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android); break;
			case "--screen":
				// The size is written as "800x480", which gives 800 by 480.
				string[] size = value.Split('x');
				Host.SetScreen(int.Parse(size[0]), int.Parse(size[1]));
				break;
			default:
				Console.Error.WriteLine("usage: Example [--data DIR] [--seed N] [--screen WxH] [--platform android|desktop] [--lang xx]");
				return 2;
			}
		}
		// A relative data directory is resolved against the current directory.
		Host.SetDataPath(Path.GetFullPath(data));
		string manifest = Path.Combine(AppContext.BaseDirectory, "AndroidManifest.xml");
		// Activity returns this for getPackageName, so the package check in U3dCallAndroid
		// compares the manifest's package attribute with GameData.packageName.
		Activity.installedPackage = XDocument.Load(manifest).Root.Attribute("package").Value;
		Scene.Build();
		Host.Load();
		// The scene is built and loaded, then run for one second (30 frames) before the first
		// command is read.
		Step(1);

		string line;
		// Reading stops at the end of input or as soon as a frame sets Host.Quit.
		while (!Host.Quit && (line = input.ReadLine()) != null) {
			string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines whose first word starts with '#' are skipped.
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			try {
				Command(w, line.Trim());
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException || e is InvalidOperationException) {
				Console.WriteLine("? " + line.Trim());
			}
		}
		return 0;
	}

	/// <summary>
	/// The parse uses the invariant culture, so "0.5" is read the same way under every locale.
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	static void Step(float seconds)
	{
		// The frame count is rounded and never below one. For example, 0.1 s gives 3 frames and 0
		// s gives 1 frame. The loop stops early once Host.Quit is set.
		for (int n = Math.Max(1, (int)Math.Round(seconds / Frame)); n > 0 && !Host.Quit; n--)
			Host.Step(Frame);
	}

	// A finger at a visible GUITexture's centre, or at two numbers; returns how many words it took.
	static Vector2 Point(string[] w, int at, out int used)
	{
		float x;
		// A number in the first word means a pair of coordinates, which uses two words.
		if (float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out x)) {
			used = 2;
			return new Vector2(x, F(w[at + 1]));
		}
		used = 1;
		// The first object with that name and an enabled GUITexture is chosen. If there is none,
		// First throws InvalidOperationException, which the loop reports.
		GUITexture t = Host.Objects.Where(go => go.name == w[at]).Select(go => go.GetComponent<GUITexture>())
			.First(g => g != null && g.enabled);
		// A rect (10, 20, 100, 50) gives the point (60, 45).
		Rect r = t.GetScreenRect();
		return new Vector2(r.x + r.width / 2, r.y + r.height / 2);
	}

	static void Touch(Vector2 from, Vector2 to, float seconds)
	{
		Host.Touch(0, from, TouchPhase.Began);
		Step(Frame);
		// A drag over 0.1 s is 3 frames, at 1/3, 2/3 and the whole way. With 0 s only Began and
		// Ended are sent.
		int frames = (int)Math.Round(seconds / Frame);
		for (int i = 1; i <= frames && !Host.Quit; i++) {
			Vector2 p = from + (to - from) * ((float)i / frames);
			Host.Touch(0, p, from == to ? TouchPhase.Stationary : TouchPhase.Moved);
			Step(Frame);
		}
		Host.Touch(0, to, TouchPhase.Ended);
		// Three frames run after the finger lifts so that scripts reacting to Ended get to run.
		Step(Frame * 3);
	}

	static void Command(string[] w, string line)
	{
		int used;
		Vector2 p;
		switch (w[0]) {
		case "tap":
			p = Point(w, 1, out used);
			Touch(p, p, 0);
			break;
		case "hold":
			p = Point(w, 1, out used);
			// The duration comes after the point. "hold Fire 2" reads w[2], and "hold 100 200 2"
			// reads w[3].
			Touch(p, p, F(w[1 + used]));
			break;
		case "drag":
			// The words are x1 y1 x2 y2 seconds, in screen pixels only.
			Touch(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])), F(w[5]));
			break;
		case "key":
			// The key is held for the given seconds, one frame by default, then released for one
			// more frame.
			Host.Key(w[1], true);
			Step(w.Length > 2 ? F(w[2]) : Frame);
			Host.Key(w[1], false);
			Step(Frame);
			break;
		case "click":
			// OnClick is sent straight to the named object, with no touch involved. A name that is
			// not found gives a NullReferenceException.
			GameObject.Find(w[1]).SendMessage("OnClick");
			Step(Frame);
			break;
		case "type":
			// The text is everything after the object name in the untrimmed words, so inner spaces
			// stay. "type BuyCount 12 5" sets "12 5".
			GameObject.Find(w[1]).GetComponent<UIInput>().text = line.Substring(line.IndexOf(w[1]) + w[1].Length).Trim();
			Step(Frame);
			break;
		case "slide":
			GameObject.Find(w[1]).GetComponent<UISlider>().sliderValue = Mathf.Clamp01(F(w[2]));
			Step(Frame);
			break;
		case "wait":
			Step(F(w[1]));
			break;
		case "show":
			Show();
			break;
		default:
			Console.WriteLine("? " + line);
			break;
		}
	}

	// What a player sees: textures with their screen rects, texts, NGUI widgets and what OnGUI drew.
	static void Show()
	{
		Console.WriteLine("--- screen " + Screen.width + "x" + Screen.height + " ---");
		// Disabled GUITextures and GUITexts are left out, but labels, inputs and sliders print
		// whether enabled or not.
		foreach (GameObject go in Host.Objects) {
			GUITexture t = go.GetComponent<GUITexture>();
			if (t != null && t.enabled) {
				Rect r = t.GetScreenRect();
				Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "texture {0} ({1:0}, {2:0}, {3:0}, {4:0})",
					go.name, r.x, r.y, r.width, r.height));
			}
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled) Console.WriteLine("text " + go.name + ": " + Flat(text.text));
			UILabel label = go.GetComponent<UILabel>();
			if (label != null) Console.WriteLine("label " + go.name + ": " + Flat(label.text));
			UIInput field = go.GetComponent<UIInput>();
			if (field != null) Console.WriteLine("input " + go.name + ": " + Flat(field.text));
			UISlider slider = go.GetComponent<UISlider>();
			if (slider != null) Console.WriteLine("slider " + go.name + ": " + slider.sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		}
		// Entries of Host.Drawn with empty text are skipped.
		foreach (var drawn in Host.Drawn)
			if (!string.IsNullOrEmpty(drawn.Value)) Console.WriteLine("gui: " + Flat(drawn.Value));
		Console.WriteLine("---");
	}

	/// <summary>
	/// A null string prints as empty. "\r\n" is replaced before "\n" so each item stays on one
	/// output line.
	/// </summary>
	static string Flat(string s) { return (s ?? "").Replace("\r\n", " / ").Replace("\n", " / "); }
}

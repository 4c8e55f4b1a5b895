/*
 * Runs the game from a console. Main starts the host with a save folder, lets half a second of
 * frames run and prints the screen, then passes each input line to Execute until Execute returns
 * null or input ends. Execute parses the words and either calls Tap, Slide, Wait or Screen, or
 * sets the host's tilt and touch count itself. Every action that changes input then runs one
 * frame, so the next "show" reflects it. Screen reads the scene only through Host.FindAll.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The phone's part: typed commands stand in for tilt, touch, taps and sliders, and "show" prints
/// what the screen shows.
/// </summary>
public static class Phone
{
	public const string Help = "Commands: tilt X (-1..1) | touch | release | tap NAME [N] | slide NAME VALUE | wait SECONDS | show | quit";
	/// <summary>
	/// Wait advances time in steps of this size, so every wait comes out as a whole number of
	/// frames.
	/// </summary>
	const float frame = 1f / 60f;

	/// <summary>
	/// Loads the loader scene, whose LoadorScript loads the main one.
	/// </summary>
	public static void Start(string saveFolder)
	{
		// The host is reset first and both builders are registered next, because the loader scene
		// is then requested by name and its builder must already be known.
		Host.Reset(saveFolder);
		Scenes.Register();
		Host.LoadScene(Scenes.Loader);
	}

	/// <summary>
	/// Runs frames; the host stands in for the animation controllers, moving layer 0 of each
	/// Animator through a short transition every 0.75 s.
	/// </summary>
	public static void Wait(float seconds)
	{
		// Half a frame of slack keeps float rounding from adding or dropping a step. Wait(frame)
		// runs exactly one step. Wait(0.5) runs 30 steps: t reaches 29/60 ≈ 0.483, which is below
		// 0.5 − 1/120, and the next value, 0.5, is not. Zero or negative seconds run no frames.
		for (float t = 0; t < seconds - frame / 2; t += frame)
		{
			// This is set before each step, so scripts see it during that frame. Every Animator
			// counts as in transition for the first 0.2 s of each 0.75 s of host time.
			foreach (Animator animator in Host.FindAll<Animator>()) animator.inTransition = Host.time % 0.75f < 0.2f;
			Host.Step(frame);
		}
	}

	/// <summary>
	/// The n-th active button of that name; the tap reaches it only as it would on the phone.
	/// </summary>
	public static string Tap(string name, int n = 1)
	{
		// Buttons come in the order FindAll returns them, and n counts only those with this exact
		// name. So the second of several "Back" buttons is tap Back 2.
		Button button = Host.FindAll<Button>().Where(b => b.name == name).Skip(n - 1).FirstOrDefault();
		if (button == null) return "No button \"" + name + "\" on the screen.";
		string result = button.Tap() ? "Tapped " + name + "." : name + " does not respond.";
		Wait(frame);
		return result;
	}

	public static string Slide(string name, float value)
	{
		Slider slider = Host.FindAll<Slider>().FirstOrDefault(s => s.name == name);
		if (slider == null) return "No slider \"" + name + "\" on the screen.";
		slider.value = value;
		Wait(frame);
		return name + " at " + slider.value.ToString(CultureInfo.InvariantCulture) + ".";
	}

	/// <summary>
	/// Multiplies the alpha of every CanvasGroup from this object up to the root; with no group the
	/// result is 1. A 0.5 group above a 0.8 group gives 0.4, and a 0 anywhere gives 0, which Screen
	/// treats as hidden.
	/// </summary>
	static float Alpha(Component c)
	{
		float alpha = 1;
		for (Transform t = c.transform; t != null; t = t.parent)
		{
			CanvasGroup g = t.GetComponent<CanvasGroup>();
			if (g != null) alpha *= g.alpha;
		}
		return alpha;
	}

	/// <summary>
	/// Where a thing stands as the ship's own angle would read there.
	/// </summary>
	static string Angle(Vector3 p)
	{
		// Atan2(-x, y) puts 0 straight up and grows counterclockwise. So (0, 7) reads 0 and (-7,
		// 0) reads 90, while (7, 0) gives −90, shifted to 270 to keep the result in [0, 360).
		float degrees = Mathf.Atan2(-p.x, p.y) * Mathf.Rad2Deg;
		return (degrees < 0 ? degrees + 360 : degrees).ToString("F1", CultureInfo.InvariantCulture);
	}

	static string Seen(Component c) { return c.name + (Alpha(c) < 1 ? " (dimmed)" : ""); }

	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		Player player = Host.FindAll<Player>().FirstOrDefault();
		if (player != null)
			s.AppendLine("Ship at " + player.transform.eulerAngles.z.ToString("F1", CultureInfo.InvariantCulture) + " deg" + (player.body.gameObject.activeSelf ? "" : " (gone)"));
		foreach (Transform crate in Host.FindAll<Transform>().Where(t => t.CompareTag("Crate")))
			s.AppendLine(crate.name + " at " + Angle(crate.position) + " deg, " + crate.position.magnitude.ToString("F1", CultureInfo.InvariantCulture) + " out");
		int enemies = Host.FindAll<EnemyStatus>().Count(e => e.mainEnemyModule);
		if (enemies > 0) s.AppendLine(enemies + " enemies in sight");
		foreach (Text text in Host.FindAll<Text>().Where(t => t.enabled && Alpha(t) > 0 && t.text != ""))
			s.AppendLine("  " + Seen(text) + ": " + text.text);
		// Images on a button are skipped, because every button Scenes builds carries its own Image
		// and is listed in the Buttons line instead.
		string[] images = Host.FindAll<Image>().Where(i => i.enabled && Alpha(i) > 0 && i.GetComponent<Button>() == null).Select(Seen).ToArray();
		if (images.Length > 0) s.AppendLine("Images: " + string.Join(", ", images));
		string[] buttons = Host.FindAll<Button>().Where(b => Alpha(b) > 0).Select(b => Seen(b) + (b.interactable ? "" : " (off)")).ToArray();
		if (buttons.Length > 0) s.AppendLine("Buttons: " + string.Join(", ", buttons));
		return s.ToString();
	}

	/// <summary>
	/// One typed command; null ends the run.
	/// </summary>
	public static string Execute(string line)
	{
		// Splitting drops runs of spaces, so a blank line gives no words and an empty reply. line
		// must not be null; Main stops before passing one.
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return "";
		string rest = string.Join(" ", words.Skip(1));
		float number;
		switch (words[0].ToLowerInvariant())
		{
			case "quit":
				return null;
			case "tilt":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) break;
				Host.tilt = new Vector3(number, 0, 0);
				Wait(frame);
				return "Tilt " + number.ToString(CultureInfo.InvariantCulture) + ".";
			case "touch":
				Host.touchCount = 1;
				Wait(frame);
				return "Touching.";
			case "release":
				Host.touchCount = 0;
				Wait(frame);
				return "Released.";
			case "tap":
				int n = 1;
				// A trailing integer counts as the index only when a name comes before it. So "tap
				// Play again 2" picks the second Play again, but "tap 3" looks for a button named
				// 3. A failed parse sets n to 0, which Math.Max raises back to 1.
				if (words.Length > 2 && int.TryParse(words[words.Length - 1], out n)) rest = string.Join(" ", words.Skip(1).Take(words.Length - 2));
				return Tap(rest, Math.Max(1, n));
			case "slide":
				if (words.Length < 3 || !float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out number)) break;
				return Slide(string.Join(" ", words.Skip(1).Take(words.Length - 2)), number);
			case "wait":
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) break;
				Wait(number);
				return "Waited " + number.ToString(CultureInfo.InvariantCulture) + " s.";
			case "show":
				return Screen();
		}
		return Help;
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Phone.Start(args.Length > 0 ? args[0] : Path.Combine(Directory.GetCurrentDirectory(), "saves"));
		Console.WriteLine(Phone.Help);
		Phone.Wait(0.5f);
		Console.Write(Phone.Screen());
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			string output = Phone.Execute(line);
			if (output == null) break;
			// The reply is trimmed because each of Screen's lines already ends in a newline and
			// WriteLine adds another.
			Console.WriteLine(output.TrimEnd());
		}
	}
}

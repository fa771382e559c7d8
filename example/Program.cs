// The start: it plays the host's part that Unity plays for the game's scripts. It builds the scene
// (art is blank), then reads commands, one a line, and after each prints what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class program
{
	/// <summary>
	/// Creates the object under parent. Its local position stays zero, so it sits at the parent's
	/// origin, and the GameObject constructor has already added it to loop.scene.
	/// </summary>
	static GameObject make(string name, Transform parent)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		return g;
	}

	/// <summary>
	/// Returns the new component, not its object, so callers reach the object through .transform.
	/// </summary>
	static T with<T>(string name, Transform parent) where T : Component, new()
	{
		return make(name, parent).AddComponent<T>();
	}

	// Prefabs stay under the inactive holder, so only their clones run.
	static Transform prefab(string name, Transform holder, start s, Quaternion rotation)
	{
		// Instantiate re-points only references into the copied tree, so each clone's
		// realkill.player still points at the runner.
		var g = make(name, holder);
		g.transform.localRotation = rotation;
		g.AddComponent<realkill>().player = s.transform;
		return g.transform;
	}

	/// <summary>
	/// king, gob and c are set by reflection because the constraint on T exposes none of them; a T
	/// without a public field of one of these names gets null from GetField, and SetValue then
	/// throws.
	/// </summary>
	static Transform animal<T>(string name, Transform holder, start s, Quaternion rotation) where T : MonoBehaviour, new()
	{
		var a = prefab(name, holder, s, rotation);
		var m = a.gameObject.AddComponent<T>();
		a.gameObject.AddComponent<AudioSource>();
		// The loop reports a contact only when one of the pair is a trigger, and the pelvis
		// collider that scene puts under king is not one.
		a.gameObject.AddComponent<Collider>().isTrigger = true;
		typeof(T).GetField("king").SetValue(m, s.king);
		typeof(T).GetField("gob").SetValue(m, with<Animation>(name, a).transform);
		typeof(T).GetField("c").SetValue(m, new AudioClip { name = name + " death" });
		return a;
	}

	/// <summary>
	/// Both mover kinds share the name "mover" and no turn, and each gets an "att" child with an
	/// Animation.
	/// </summary>
	static Transform mover<T>(Transform holder, start s) where T : MonoBehaviour, new()
	{
		var m = prefab("mover", holder, s, Quaternion.Euler(0, 0, 0));
		m.gameObject.AddComponent<T>();
		m.gameObject.AddComponent<Collider>().isTrigger = true;
		with<Animation>("att", m);
		return m;
	}

	public static start scene()
	{
		// Empties the loop's scene, pending removals, coroutines and contacts, so a second call
		// starts afresh; Time.time and stored PlayerPrefs are not reset.
		loop.clear();
		var runner = new GameObject("runner");
		var r = runner.transform;
		var s = runner.AddComponent<start>();
		runner.AddComponent<AudioSource>();
		s.king = with<Animation>("king", r).transform;
		with<Collider>("Bip01 Pelvis", s.king);
		s.cam = with<Animation>("cam", r).transform;
		s.bige = make("bige", r).transform;
		s.sc = make("sc", r).transform;
		s.tap = with<TextMesh>("tap", r);
		s.score = with<TextMesh>("score", r);
		s.highscore = with<TextMesh>("highscore", r);
		s.rate = with<TextMesh>("rate", r);
		s.rate.text = "Rate this game: tap the top of the screen";
		// FindObjectsOfType skips inactive objects, so status lists only the texts that are shown.
		foreach (var m in new[] { s.tap, s.score, s.highscore, s.rate })
			m.active = false;
		s.t = make("t", r).transform;
		s.sword = make("sword", r).transform;
		s.os = make("os", r).transform;
		s.a2 = with<Animation>("a2", s.os).transform;
		s.sk = make("sk", r).transform;
		s.pa = with<UnityEngine.UI.Text>("pa", r);
		s.pa.text = "pause";
		s.roar = new AudioClip { name = "roar" };

		// The initializer sets active after the constructor has added the holder to the scene, so
		// the holder is present but not live, and nothing under it runs.
		var holder = new GameObject("prefabs") { active = false }.transform;
		var p = runner.AddComponent<people>();
		for (int i = 1; i <= 8; i++)
		{
			var o = with<peopleDIE>("onlooker " + i, holder);
			o.player = r;
			// people needs Transform fields o1 to o8, one for each onlooker prefab.
			typeof(people).GetField("o" + i).SetValue(p, o.transform);
		}
		// The gorilla, the big cat and the barrel go forward, so they are turned to come at the hero.
		var back = Quaternion.Euler(0, 180, 0);
		var b = prefab("barrel", holder, s, back);
		b.gameObject.AddComponent<barrel>();
		runner.AddComponent<obstacle>().o = new[] {
			animal<mgorilla>("gorilla", holder, s, back), animal<mhorse>("horse", holder, s, Quaternion.Euler(0, 0, 0)),
			animal<mpuli>("big cat", holder, s, back), animal<mspider2>("spider", holder, s, Quaternion.Euler(0, 0, 0)),
			b, mover<move>(holder, s), mover<moveo>(holder, s) };

		new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		new GameObject("ads").AddComponent<clicktoloadinterstitial>();
		return s;
	}

	// The texts on screen, the runner's z and the nearest obstacle ahead.
	public static string status(start s)
	{
		// Output looks like "[pause] z 12.3, onlookers 2 left 3 right, next: barrel in 7.5"; an
		// onlooker at x 0 counts on neither side.
		var z = s.transform.position.z;
		var texts = UnityEngine.Object.FindObjectsOfType<TextMesh>().Select(m => m.text)
			.Concat(UnityEngine.Object.FindObjectsOfType<UnityEngine.UI.Text>().Select(m => m.text));
		var next = UnityEngine.Object.FindObjectsOfType<realkill>().Where(k => k.transform.position.z > z)
			.OrderBy(k => k.transform.position.z).FirstOrDefault();
		var onlookers = UnityEngine.Object.FindObjectsOfType<peopleDIE>();
		return "[" + string.Join(" | ", texts) + "] z " + z.ToString("0.0")
			+ ", onlookers " + onlookers.Count(o => o.transform.position.x < 0) + " left " + onlookers.Count(o => o.transform.position.x > 0) + " right"
			+ (next == null ? "" : ", next: " + next.name + " in " + (next.transform.position.z - z).ToString("0.0"));
	}

	public static void Main()
	{
		// Makes float parsing and "0.0" formatting use a dot whatever the machine's locale.
		CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		var s = scene();
		// One frame first, so each script's Start has run before the first status.
		loop.run(loop.frame);
		Console.WriteLine(status(s));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// A word that is not a number becomes NaN, which the checks below reject; for "wait"
			// NaN fails n[0] >= 0.
			var n = w.Skip(1).Select(x => float.TryParse(x, out var f) ? f : float.NaN).ToArray();
			var c = w.Length == 0 ? "" : w[0];
			// wait 1 runs 30 frames; loop.run rounds, so a wait under half a frame runs none.
			if (c == "wait" && n.Length == 1 && n[0] >= 0)
				loop.run(n[0]);
			else if (c == "tap" && n.Length == 2 && !n.Any(float.IsNaN))
			{
				// A touch begins; a tenth of a second passes, as a finger takes.
				Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(n[0], n[1]) } };
				// Three frames pass, but the loop clears Input.touches after the first, so the
				// touch is seen in one frame only.
				loop.run(0.1f);
			}
			else if (c == "skip" || c == "pause" || c == "attack" && n.Length == 1)
			{
				// GameObject.Find sees only live objects, so skip is called only while sk is still
				// in the scene.
				if (c == "skip" && GameObject.Find("sk") != null)
					s.skip();
				if (c == "pause")
					s.pause();
				if (c == "attack")
					s.king.animation.Play("attack " + w[1]);
				loop.run(loop.frame);
			}
			else
				Console.WriteLine("commands: wait S, tap X Y (800 x 480, y from the bottom), skip, pause, attack N");
			Console.WriteLine(status(s));
		}
	}
}

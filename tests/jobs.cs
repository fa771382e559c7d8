/*
 * xUnit tests that drive the game through the loop class and check what follows, by counting
 * printed lines and reading static fields of the game's classes, text meshes and positions. xUnit
 * makes a new instance for each test, so the constructor runs before every test: it captures
 * Console output, resets the time scale and the stored best under "Ghs", rebuilds the scene with
 * program.scene and runs one frame so every Start has run. The helpers narrow the obstacles that
 * may spawn, skip the intro and tap to begin a run, step frames until a condition holds, and end a
 * run by putting a gorilla clone just ahead of the runner. Each test then steps game time and
 * asserts on the outcome.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// One class, so the tests run one after another on the engine stand-in's one scene.
public class jobs
{
	/// <summary>
	/// Holds one test's output only, since each test gets a new instance and a new writer.
	/// </summary>
	StringWriter output = new StringWriter();
	start s;
	obstacle spawner;
	Transform[] prefabs;

	public jobs()
	{
		// From here on, every Console.WriteLine in the engine classes and the game lands in
		// output, where said counts it.
		Console.SetOut(output);
		// Time.timeScale is a static that outlives a test, so it is set back to 1 before the scene
		// is built.
		Time.timeScale = 1;
		// PlayerPrefs lives in a static dictionary for the whole process, so the stored best is
		// cleared for each test.
		PlayerPrefs.SetInt("Ghs", 0);
		s = program.scene();
		spawner = s.gameObject.GetComponent<obstacle>();
		// The full list is kept because only replaces spawner.o with a filtered copy.
		prefabs = spawner.o;
		loop.run(loop.frame);
	}

	void only(string name)
	{
		// Matches by prefab name, so "mover" keeps both mover prefabs, which share that name.
		spawner.o = prefabs.Where(p => p.name == name).ToArray();
	}

	void tap(float y)
	{
		// x 400 is mid-screen. The tests tap at y 100 to start a run or go home, and the store
		// test puts the border between 320 and 321, two thirds of 480.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = new Vector2(400, y) } };
		loop.run(loop.frame);
	}

	void until(Func<bool> done)
	{
		// Gives up after 3000 frames, 100 s of game time, and the assert then fails instead of the
		// test hanging.
		for (int i = 0; i < 3000 && !done(); i++)
			loop.run(loop.frame);
		Assert.True(done());
	}

	/// <summary>
	/// One frame after skip lets the menu appear before the low tap starts the run.
	/// </summary>
	void run(string obstacles)
	{
		only(obstacles);
		s.skip();
		loop.run(loop.frame);
		tap(100);
	}

	// A gorilla comes at the hero from 3 units ahead.
	void die()
	{
		// prefabs[0] is the gorilla, first in the array that program.scene builds.
		UnityEngine.Object.Instantiate(prefabs[0], s.transform.position + Vector3.forward * 3, prefabs[0].rotation);
		until(() => start.npos == 11);
	}

	float ahead()
	{
		// Distance to the nearest obstacle ahead, or 99 when there is none; prefabs under the
		// inactive holder are not found, so only clones count.
		return UnityEngine.Object.FindObjectsOfType<realkill>().Select(k => k.transform.position.z - s.transform.position.z).Where(d => d > 0).DefaultIfEmpty(99).Min();
	}

	int said(string line)
	{
		// The argument is a regular expression matched against whole lines, so callers escape
		// characters such as ?, and \r? also accepts Windows line ends.
		return Regex.Matches(output.ToString(), "^" + line + "\r?$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void the_intro_ends_in_the_roar_then_the_menu()
	{
		// The roar must fall between 18.9 s and 19.1 s after the first frame.
		loop.run(18.9f);
		Assert.Equal(0, said("runner sounds roar"));
		loop.run(0.2f);
		Assert.Equal(1, said("a2 plays Attack_Start"));
		Assert.Equal(1, said("runner sounds roar"));
		Assert.Equal(-1, start.pos);
		loop.run(1);
		Assert.Equal("HighScore : 0", s.highscore.text);
		Assert.Equal("Tap To Play", s.tap.text);
		Assert.True(s.tap.active && s.highscore.active && s.rate.active);
		Assert.Null(GameObject.Find("os"));
		Assert.Null(GameObject.Find("sk"));
	}

	[Fact]
	public void skip_shows_the_menu_at_once_and_the_lion_stays_quiet()
	{
		s.skip();
		loop.run(loop.frame);
		Assert.Equal(20, start.npos);
		Assert.Equal("Tap To Play", s.tap.text);
		loop.run(22);
		Assert.Equal(0, said("runner sounds roar"));
		Assert.Equal(20, start.npos);
	}

	[Fact]
	public void a_tap_on_the_top_third_opens_the_store_and_one_below_starts_the_run()
	{
		s.skip();
		loop.run(loop.frame);
		tap(321);
		Assert.Equal(1, said("opens market://details\\?id=com.example.runner"));
		Assert.Equal(0, start.pos);
		tap(320);
		Assert.Equal(1, start.pos);
		Assert.False(s.tap.active);
		Assert.True(s.score.active);
	}

	[Fact]
	public void the_score_is_the_distance_and_speed_rises_every_100_units_up_to_30()
	{
		run("barrel");
		for (int i = 0; i < 80; i++)
		{
			loop.run(1);
			var z = s.transform.position.z;
			Assert.Equal("score : " + (int)z, s.score.text);
			// The expected speed uses z less one frame's move, the position before the last step.
			// Example: z 250 at speed 17 gives 250 - 17/30 = 249.43, so 15 + 2 = 17.
			Assert.Equal(Math.Min(30, 15 + (int)((z - start.speed * loop.frame) / 100)), start.speed);
		}
		Assert.Equal(30, start.speed);
	}

	[Fact]
	public void pause_freezes_time_and_reads_play_until_pressed_again()
	{
		run("barrel");
		loop.run(1);
		s.pause();
		var z = s.transform.position.z;
		loop.run(2);
		Assert.Equal(z, s.transform.position.z);
		Assert.Equal("play", s.pa.text);
		s.pause();
		loop.run(1);
		// At least 15 in one second leaves a margin over 10 units once the pause is lifted.
		Assert.True(s.transform.position.z > z + 10);
		Assert.Equal("pause", s.pa.text);
	}

	[Theory]
	[InlineData("gorilla", 0)]
	[InlineData("horse", 1000)]
	[InlineData("big cat", 0)]
	[InlineData("spider", 1000)]
	public void an_animal_touching_the_hero_ends_the_run_and_only_a_higher_score_is_kept(string animal, int best)
	{
		// A best of 0 checks that the new score is stored; 1000 checks that a lower one leaves it
		// in place.
		PlayerPrefs.SetInt("Ghs", best);
		run(animal);
		until(() => start.pos == 2);
		Assert.Equal(1, said("king plays death"));
		var z = s.transform.position.z;
		loop.run(0.9f);
		Assert.Equal(3, start.npos);
		loop.run(0.2f);
		Assert.Equal(z, s.transform.position.z);
		Assert.Equal(" score : " + s.hs, s.highscore.text);
		Assert.Equal("Home", s.tap.text);
		Assert.Equal(Math.Max(best, (int)s.hs), PlayerPrefs.GetInt("Ghs", 0));
	}

	[Theory]
	[InlineData("gorilla", "attack 4")]
	[InlineData("horse", "attack 5")]
	[InlineData("big cat", "attack 4")]
	[InlineData("spider", "attack 5")]
	public void during_attack_4_or_5_contact_is_harmless_and_the_big_cat_dies(string animal, string attack)
	{
		run(animal);
		// The attack starts with the obstacle under 8 units away. The test waits until the nearest
		// one left ahead is over 20 away, or 99 when none remain.
		until(() => ahead() < 8);
		s.king.animation.Play(attack);
		until(() => ahead() > 20);
		Assert.Equal(1, start.pos);
		Assert.Equal(0, said("king plays death"));
		Assert.Equal(animal == "big cat" ? 1 : 0, said("big cat plays Big_Cat_Die"));
	}

	[Fact]
	public void home_goes_back_to_the_menu_with_the_best_score_and_a_new_run_starts_afresh()
	{
		run("barrel");
		loop.run(8);
		// Eight seconds at 15 takes z past 100, so speed has risen once.
		Assert.Equal(16, start.speed);
		die();
		var best = (int)s.hs;
		tap(100);
		loop.run(1);
		Assert.Equal("HighScore : " + best, s.highscore.text);
		Assert.Equal("Tap To Play", s.tap.text);
		tap(100);
		Assert.Equal(1, start.pos);
		Assert.Equal(15, start.speed);
		Assert.True(s.transform.position.z < 1);
	}

	[Fact]
	public void onlookers_stay_three_a_side_and_leave_behind_the_runner_and_at_the_menu()
	{
		run("barrel");
		for (int i = 0; i < 300; i++)
		{
			loop.run(loop.frame);
			var people = UnityEngine.Object.FindObjectsOfType<peopleDIE>();
			Assert.InRange(people.Count(p => p.transform.position.x > 3), 0, 3);
			Assert.InRange(people.Count(p => p.transform.position.x < -3), 0, 3);
			Assert.All(people, p => Assert.True(p.transform.position.z + 2 >= s.transform.position.z));
		}
		die();
		tap(100);
		loop.run(loop.frame);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<peopleDIE>());
		tap(100);
		loop.run(0.5f);
		Assert.Equal(6, UnityEngine.Object.FindObjectsOfType<peopleDIE>().Length);
	}

	[Fact]
	public void obstacles_stay_three_leave_behind_the_runner_and_at_the_menu_and_movers_idle_once()
	{
		run("mover");
		for (int i = 0; i < 300; i++)
		{
			loop.run(loop.frame);
			var alive = UnityEngine.Object.FindObjectsOfType<realkill>();
			Assert.InRange(alive.Length, 1, 3);
			Assert.All(alive, k => Assert.True(k.transform.position.z + 9 >= s.transform.position.z));
		}
		die();
		// The movers are counted before the 2 s run, so each is expected to print one idle line.
		var movers = UnityEngine.Object.FindObjectsOfType<move>().Length + UnityEngine.Object.FindObjectsOfType<moveo>().Length;
		loop.run(2);
		Assert.InRange(movers, 1, 3);
		Assert.Equal(movers, said("att plays idle"));
		tap(100);
		loop.run(loop.frame);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType<realkill>());
	}

	[Fact]
	public void the_interstitial_rolls_once_a_menu_visit()
	{
		var ad = GameObject.Find("AdmobVNTISInterstitialObject").GetComponent<AdmobVNTIS_Interstitial>();
		var before = ad.shows;
		s.skip();
		for (int visit = 0; visit < 20; visit++)
		{
			loop.run(3);
			Assert.InRange(ad.shows - before, 0, 1);
			tap(100);
			die();
			before = ad.shows;
			tap(100);
		}
		// The ad roll is random, so twenty visits only have to give at least one show.
		Assert.InRange(ad.shows, 1, 20);
	}

	[Fact]
	public void jumpObject_moves_a_transform_in_about_the_given_time_and_at_once_for_0()
	{
		var box = new GameObject("box").transform;
		s.StartCoroutine_Auto(s.jumpObject(box, new Vector3(0, 0, 0), new Vector3(0, 0, 10), 1));
		loop.run(0.5f);
		Assert.InRange(box.position.z, 4, 6);
		loop.run(0.5f);
		Assert.Equal(10, box.position.z);
		s.StartCoroutine_Auto(s.jumpObject(box, new Vector3(0, 0, 10), new Vector3(0, 0, 3), 0));
		// No frame is run: a duration of 0 has already moved the box inside StartCoroutine_Auto,
		// which runs a coroutine up to its first yield.
		Assert.Equal(3, box.position.z);
	}
}

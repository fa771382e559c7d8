/*
 * Runs the game's flow as a state machine kept in the static pos and npos, where pos picks the
 * phase and npos marks one-time setup or waiting inside it. Start plays an intro that lion or skip
 * ends by setting both to 0. Update then shows the menu and waits for a tap, runs the character
 * forward while raising speed and score, and, when pos is 2, shows the score, saves the high score
 * and waits for a tap to return to the menu.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class start : MonoBehaviour
{
	public static int pos = 0;

	public static int npos = 0;

	public int p = 0;

	public TextMesh tap = null;

	public static int speed;

	public TextMesh score = null;

	public TextMesh highscore = null;

	public TextMesh rate = null;

	public float hs = 0f;

	public Transform king = null;

	public Transform sword = null;

	public Transform cam = null;

	public Transform os = null;

	public Transform a2 = null;

	public Transform t = null;

	public bool once = false;

	public AudioClip roar = null;

	public Transform bige = null;

	public Transform sk = null;

	public Text pa = null;

	public Transform sc = null;

	public int c = 0;

	public int n = 0;

	/// <summary>
	/// Lerp clamps i at 1, so the last frame lands exactly on endPos even if i overshoots. For
	/// example, time 0.5 gives rate 2, so the move finishes after about half a second.
	/// </summary>
	public virtual IEnumerator jumpObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
	{
		float i = 0.0f;
		float rate = 1 / time;

		while (i < 1.0f)
		{
			i += (Time.deltaTime * rate);
			thisTransform.position = Vector3.Lerp(startPos, endPos, i);
			yield return null;
		}
	}

	/// <summary>
	/// Ends the intro at once, just as lion does when no skip has happened.
	/// </summary>
	public virtual void skip()
	{
		pos = npos = 0;
		UnityEngine.Object.Destroy(this.os.gameObject);
		UnityEngine.Object.Destroy(this.sk.gameObject);
		this.audio.Play();
	}

	/// <summary>
	/// p is 1 while running; setting timeScale to 0 freezes Time.deltaTime, which stops both the
	/// run and jumpObject.
	/// </summary>
	public virtual void pause()
	{
		if (this.p == 1)
		{
			this.p = 0;
			Time.timeScale = 0;
			this.pa.text = "play";
		}
		else
		{
			this.p = 1;
			Time.timeScale = 1;
			this.pa.text = "pause";
		}
	}

	public virtual void Start()
	{
		this.p = 1;
		// -1 marks the intro, so Update does nothing until lion or skip sets pos to 0.
		pos = npos = -1;
		this.cam.transform.animation.Play("cs");
		StartCoroutine_Auto(lion());
	}

	public virtual IEnumerator lion()
	{
		yield return new WaitForSeconds(19);
		// Each check stops this coroutine from redoing the intro's end if skip already ran during
		// the wait.
		if (pos < 0)
		{
			this.a2.transform.animation.CrossFade("Attack_Start");
			this.audio.PlayOneShot(this.roar);
			yield return new WaitForSeconds(1);
			if (pos < 0)
			{
				pos = npos = 0;
				UnityEngine.Object.Destroy(this.os.gameObject);
				this.audio.Play();
				UnityEngine.Object.Destroy(this.sk.gameObject);
			}
		}
	}

	public virtual void Update()
	{
		if (pos == 0 && npos == 0)
		{
			this.t.active = true;
			this.c = 0;
			// 20 makes this reset run only once and lets the tap check below respond.
			npos = 20;
			this.bige.transform.localPosition = new Vector3(0, 0, 0);
			this.bige.transform.localRotation = Quaternion.Euler(0, 0, 0);
			this.king.transform.animation.CrossFade("idle");
			this.transform.position = new Vector3(0, 0, 0);
			this.cam.transform.animation.Play("cam");
			this.highscore.text = "HighScore : " + PlayerPrefs.GetInt("Ghs", 0);
			this.tap.text = "Tap To Play";
			this.tap.active = true;
			this.highscore.active = true;
			this.rate.active = true;
			this.score.active = false;
			this.sc.active = false;
			speed = 15;
		}

		if (Input.touchCount > 0 && npos == 20)
		{
			Touch f = Input.touches[0];
			if (f.phase == TouchPhase.Began)
			{
				// Touch y counts from the bottom, so this is the lower two-thirds of the screen
				// (for example, y up to 1280 of 1920); taps above it open a store page.
				if (f.position.y <= Screen.height * 2 / 3)
				{
					npos = 1;
					pos = 1;
				}
				else
				{
					Application.OpenURL("market://details?id=com.example.runner");
				}
			}
		}

		if (pos == 1)
		{
			if (npos == 1)
			{
				this.t.active = false;
				this.sword.active = false;
				this.cam.transform.animation.Stop();
				this.cam.transform.localPosition = new Vector3(0, 4, -4);
				this.cam.transform.localRotation = Quaternion.Euler(15, 0, 0);
				this.king.transform.animation.CrossFade("run B");
				this.tap.active = false;
				this.highscore.active = false;
				this.rate.active = false;
				this.score.active = true;
				this.sc.active = true;
				// 3 keeps this run setup from repeating on later frames.
				npos = 3;
			}
			// n counts whole 100-unit stretches run; speed gains 1 each time n passes c, up to 30.
			this.n = (int)(this.transform.position.z / 100);
			if (this.n > this.c && speed < 30)
			{
				this.c = this.n;
				speed++;
			}
			this.transform.Translate(Vector3.forward * Time.deltaTime * speed);
			this.score.text = "score : " + (int)this.transform.position.z;
			this.hs = (int)this.transform.position.z;
		}

		if (pos == 2)
		{
			if (npos == 2)
			{
				this.highscore.active = true;
				this.score.active = false;
				this.sc.active = false;
				this.highscore.text = " score : " + this.hs;
				if (PlayerPrefs.GetInt("Ghs", 0) < (int)this.hs)
				{
					PlayerPrefs.SetInt("Ghs", (int)this.hs);
				}
				this.tap.text = "Home";
				this.tap.active = true;
				// 11 shows the results once and then waits for a tap, which sends both values back
				// to 0 and the menu.
				npos = 11;
			}
			if (Input.touchCount > 0 && npos == 11)
			{
				if (Input.touches[0].phase == TouchPhase.Began)
				{
					npos = 0;
					pos = 0;
				}
			}
		}
	}
}

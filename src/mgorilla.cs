/*
 * Kills the player on contact: when the collider named "Bip01 Pelvis" enters, the sound plays, and
 * unless the king is attacking, the king dies and start.pos and then start.npos move to 2.
 */
using UnityEngine;
using System.Collections;

public class mgorilla : MonoBehaviour {

public Transform king;
public Transform gob;
public AudioClip c;

	void Start () {

	}

    IEnumerator OnTriggerEnter (Collider o)
    {
		if(o.transform.name=="Bip01 Pelvis")
		{
				audio.Play();
				// While "attack 4" or "attack 5" plays, the hit is ignored after the first sound,
				// so start.pos stays unchanged.
				if(king.animation.IsPlaying("attack 4") || king.animation.IsPlaying("attack 5"))
				yield break;
				
				audio.PlayOneShot(c);
				
				start.pos=2;
				king.animation.CrossFade("death");
				yield return new WaitForSeconds(1);
				start.npos=2;
		}
	}
	
	void Update () {
	// Walks forward at 3 units per second only while start.pos is 1.
	if(start.pos==1)
	transform.Translate(Vector3.forward*Time.deltaTime*3);
	}
}

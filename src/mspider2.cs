/*
 * Kills the king on a "Bip01 Pelvis" contact unless he is attacking, and gob plays "Attack". It
 * moves toward negative z at 3 units per second while start.pos is 1.
 */
using UnityEngine;
using System.Collections;

public class mspider2 : MonoBehaviour {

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
				// This path returns after the first sound and changes no state.
				if(king.animation.IsPlaying("attack 4") || king.animation.IsPlaying("attack 5"))
				yield break;
				
				audio.PlayOneShot(c);
				
				start.pos=2;
				gob.animation.CrossFade("Attack");
				king.animation.CrossFade("death");
				yield return new WaitForSeconds(1);
				start.npos=2;
		}
	}
	
	void Update () {
	if(start.pos==1)
	transform.Translate(Vector3.back*Time.deltaTime*3);
	}
}

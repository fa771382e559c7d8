/*
 * Handles a "Bip01 Pelvis" contact like the other trigger scripts. When the king is playing an
 * attack, gob dies instead of the player, and start.pos is left as it was.
 */
using UnityEngine;
using System.Collections;

public class mpuli : MonoBehaviour {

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
				// Unlike the yield break in the gorilla, horse and spider scripts, an attacking
				// king here leads to the cat's death animation.
				if(king.animation.IsPlaying("attack 4") || king.animation.IsPlaying("attack 5"))
				{
					gob.animation.CrossFade("Big_Cat_Die");
				}
				else
				{
				audio.PlayOneShot(c);		
				start.pos=2;
				gob.animation.CrossFade("Big_Cat_Bite");
				king.animation.CrossFade("death");
				// start.npos follows start.pos by one second so the bite and death crossfades can
				// play first.
				yield return new WaitForSeconds(1);
				start.npos=2;
				}
		}
	}
	
	void Update () {
	if(start.pos==1)
	transform.Translate(Vector3.forward*Time.deltaTime*3);
	}

}

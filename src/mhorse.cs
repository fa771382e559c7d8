/*
 * Acts like the other trigger scripts: a "Bip01 Pelvis" contact kills the king unless he is
 * attacking. It also makes gob rear up, and it moves backward while start.pos is 1.
 */
using UnityEngine;
using System.Collections;

public class mhorse : MonoBehaviour {

public Transform king;
public Transform gob;
public AudioClip c;

	void Start () {

	}

	IEnumerator OnTriggerEnter (Collider o) {
		
		if(o.transform.name=="Bip01 Pelvis")
		{
				audio.Play();
				// The coroutine stops here, after audio.Play but before clip c and any state
				// change.
				if(king.animation.IsPlaying("attack 4") || king.animation.IsPlaying("attack 5"))
				yield break;
				
				audio.PlayOneShot(c);
				
				start.pos=2;
				gob.animation.CrossFade("horse_rear_up");
				king.animation.CrossFade("death");
				// start.npos becomes 2 one second after start.pos, leaving time for the death
				// crossfade.
				yield return new WaitForSeconds(1);
				start.npos=2;
		}
	}
	
	void Update () {
	if(start.pos==1)
	transform.Translate(Vector3.back*Time.deltaTime*3);
	}

}

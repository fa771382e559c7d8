/*
 * Moves forward at 4 units per second while start.pos is 1, then idles its "att" child once after
 * start.pos becomes 2.
 */
using UnityEngine;

public class move : MonoBehaviour {

public bool once=true;
	void Start () {
	}
	void Update () {
	
			if(start.pos==1) transform.Translate(Vector3.forward*Time.deltaTime*4);
			// The once flag limits the crossfade to a single frame, and only objects whose
			// collider is a trigger switch to idle.
			if(start.pos==2 && once==true &&  transform.collider.isTrigger)
			{
			once=false;
			transform.FindChild("att").animation.CrossFade("idle");
			}
	}
}

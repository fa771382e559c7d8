/*
 * Mirrors move but travels toward negative z at 4 units per second, with the same one-time idle
 * switch on start.pos 2.
 */
using UnityEngine;

public class moveo : MonoBehaviour {

public bool once=true;
	void Start () {
	}
	void Update () {
	
			if(start.pos==1) transform.Translate(Vector3.forward*Time.deltaTime*(-4));
			if(start.pos==2 && once==true &&  transform.collider.isTrigger)
			{
			once=false;
			transform.FindChild("att").animation.CrossFade("idle");
			}
	}
}

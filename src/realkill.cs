/*
 * Destroys an object once it is more than 8 units behind the player, and destroys it at once when
 * start.pos is 0.
 */
using UnityEngine;

public class realkill : MonoBehaviour {

public Transform player;


	void Start () {
	
	}
	
	void Update () {
	
			if(start.pos!=0)
			{
			if(transform.position.z+8>=player.transform.position.z)
			return;
			}
		// Decrementing obstacle.ono frees a slot for a new object.
		obstacle.ono--;
		Destroy(gameObject);
	
	}
}

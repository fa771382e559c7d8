/*
 * Moves a spawned figure forward at 5 units per second and removes it once it falls behind the
 * player.
 */
using UnityEngine;

public class peopleDIE : MonoBehaviour {
public Transform player;

	void Start () {
	
	}
	
	void Update () {
			
			transform.Translate(Vector3.forward*Time.deltaTime*5);		
		
			if(start.pos!=0)
			{
			// While start.pos is nonzero, the figure survives as long as its z plus 2 reaches the
			// player's z. When start.pos is 0, it is removed at once.
			if(transform.position.z+2>=player.transform.position.z)
			return;
			}
		
			// Figures between -3 and 3 in x are destroyed without changing either count.
			if(transform.position.x>3)
			people.rno--;
			else if(transform.position.x<-3)
			people.lno--;
			
			Destroy(gameObject);
				
	}
}

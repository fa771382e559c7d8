using UnityEngine;

public class obstacle : MonoBehaviour {

public Transform[] o;
public static int ono;
public int gap;

	void Update () {
	// While start.pos is 0, the count and the spawn distance reset.
	if(start.pos==0)
	{
	gap=40;
	ono=0;
	}
	
	// At most three obstacles at once, in the hero's lane. realkill lowers ono as they are removed.
	if(start.pos==1 && ono<3)
	{
	Transform p = o[Random.Range(0,o.Length)];
	Instantiate (p, new Vector3(0,0,gap), p.rotation);
	ono++;
	gap+=start.speed*3;
	}
	}
}

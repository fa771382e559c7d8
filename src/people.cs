/*
 * Keeps up to three spawned figures on each side of the track. When start.pos is 0, it resets the
 * spawn distances and the static per-side counts. While start.pos is 1 and this object is below z
 * 200, each frame fills any free slot with a random prefab at x 5.6 or -5.6. peopleDIE decrements
 * rno and lno when a figure leaves, which frees a slot.
 */
using UnityEngine;

public class people : MonoBehaviour {

public Transform o1;
public Transform o2;
public Transform o3;
public Transform o4;
public Transform o5;
public Transform o6;
public Transform o7;
public Transform o8;
public int rp;
/// <summary>
/// The static counts are shared with peopleDIE, which decrements them on the side given by the
/// figure's x.
/// </summary>
public static int rno;
/// <summary>
/// Gives the z position for the next right-side spawn. The left side uses lgap.
/// </summary>
public int gap;
public int lgap;
public float lx;
public float rx;
public float y;
public static int lno;

public Transform r1;
public Transform r2;
public Transform r3;
public Transform r4;
public Transform r5;
public Transform r6;
public Transform r7;
public Transform r8;
public Transform l1;
public Transform l2;
public Transform l3;
public Transform l4;
public Transform l5;
public Transform l6;
public Transform l7;
public Transform l8;

	void Start () {
	
	// Sets the lateral offsets of the two spawn columns and their common height.
	rx=5.6f;
	lx=-5.6f;
	y=.4f;
	
	}
	
	void Update () {
	if(start.pos==0)
	{
	// The left column starts at z 20 and the right at z 30, so the two sides are staggered.
	lgap=20;
	gap=30;
	rno=0;
	lno=0;
	}
	
	
	if(start.pos==1)
	{
					if(transform.position.z<200)
					{
				
					if(rno<3)
					{
					// Random.Range with ints excludes 80, so each of the eight prefabs has a 10 in
					// 80 chance.
					rp=Random.Range(0,80);
					if(rp<10)
					r1 = (Transform) Instantiate (o1, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0)); 
					else if(rp<20)
					r2 = (Transform) Instantiate (o2, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<30)
					r3 = (Transform) Instantiate (o3, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<40)
					r4 = (Transform) Instantiate (o4, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<50)
					r5 = (Transform) Instantiate (o5, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<60)
					r6 = (Transform) Instantiate (o6, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<70)
					r7 = (Transform) Instantiate (o7, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
					else if(rp<80)
					r8 = (Transform) Instantiate (o8, new Vector3(rx,y,gap), Quaternion.Euler(0,180,0));
				
					rno++;
					// Each spawn pushes the next one further along. With a start.speed of 5, right
					// spawns land at z 30, 40 and 50.
					gap+=start.speed*2;
					}
					
					// Uses the same prefab table as the right side but places figures at x -5.6
					// and z lgap.
					if(lno<3)
					{
					rp=Random.Range(0,80);
					if(rp<10)
					r1 = (Transform) Instantiate (o1, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0)); 
					else if(rp<20)
					r2 = (Transform) Instantiate (o2, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<30)
					r3 = (Transform) Instantiate (o3, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<40)
					r4 = (Transform) Instantiate (o4, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<50)
					r5 = (Transform) Instantiate (o5, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<60)
					r6 = (Transform) Instantiate (o6, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<70)
					r7 = (Transform) Instantiate (o7, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
					else if(rp<80)
					r8 = (Transform) Instantiate (o8, new Vector3(lx,y,lgap), Quaternion.Euler(0,180,0));
				
					lno++;
					// The gap keeps growing across respawns, so a replacement appears beyond the
					// last spawn.
					lgap+=start.speed*2;
					}				
				
					}
					
					
					
	}
	
	
	
	
	}
}

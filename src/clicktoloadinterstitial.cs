/// <summary>
/// Shows the interstitial with an 80% chance once per stretch where start.pos is 0; i latches after
/// one try and rearms when start.pos becomes 1.
/// </summary>
public class clicktoloadinterstitial : UnityEngine.MonoBehaviour {
	private AdmobVNTIS_Interstitial interstitial;
	private int i = 1;

	// Use this for initialization
	private void Start () {
		interstitial = (AdmobVNTIS_Interstitial)UnityEngine.GameObject.Find("AdmobVNTISInterstitialObject").GetComponent("AdmobVNTIS_Interstitial");
	}

	
	// Update is called once per frame
	private void Update () {
		if(start.pos == 0 && i == 1){
			// Range(0, 100) on ints yields 0–99, so values 0–79 pass: 80 of 100.
			if(UnityEngine.Random.Range(0, 100) < 80){ 
				interstitial.showInterstitial();
			}
			i++;
		}
		if(start.pos == 1){
			i = 1;
		}
	}
}

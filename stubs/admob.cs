// A stand-in for the AdMob interstitial plug-in, not the ad SDK: no network; each show prints a line
// and is counted.
public class AdmobVNTIS_Interstitial : UnityEngine.MonoBehaviour
{
	public int shows;

	public void showInterstitial()
	{
		shows++;
		System.Console.WriteLine("an interstitial ad was shown");
	}
}

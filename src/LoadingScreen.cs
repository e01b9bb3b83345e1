/*
 * Loading overlay that stretches its first child's x scale to 1 over 3 seconds, then deactivates
 * itself. Half a second after start it asks DMAD for an interstitial when isInter is set, and for
 * a cross-promotion otherwise.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {

	public bool isInter;
	// Use this for initialization
	void Start () 
	{
		iTween.ScaleTo(gameObject.transform.GetChild(0).gameObject,iTween.Hash("x",1,"time",3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","SetLoadingFalse" ));
		Invoke ("CallAds", 0.5f);
	}

	public void CallAds(){

		Debug.Log ("Ads");
		if( isInter )
		{
			DMAD.Instance.ShowInterstitial();
		}
		else{
			DMAD.Instance.ShowCrossPromotion();
		}
			
	}
	
	public void SetLoadingFalse() {
	
		gameObject.SetActive(false);
	}
}

using UnityEngine;

/// <summary>
/// Pulses the tk2dSprite alpha down and back up, 0.01 per frame, so a full cycle takes about 200
/// frames regardless of frame rate.
/// </summary>
public class FadeinOut : MonoBehaviour {

	private bool isFadein;
	private bool isFadeOut = true;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// isFadeOut lowers alpha and isFadein raises it; exactly one of the two flags is true at a
		// time.
		if( isFadeOut)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f, gameObject.GetComponent<tk2dSprite>().color.a - 0.01f);
			// Thresholds at 0.01 and 0.99 flip direction before alpha leaves the 0..1 range.
			if( gameObject.GetComponent<tk2dSprite>().color.a < 0.01)
			{
				isFadeOut =false;
				isFadein =true;
			}
		}
		if( isFadein)
		{
			gameObject.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,gameObject.GetComponent<tk2dSprite>().color.a + 0.01f);
			if( gameObject.GetComponent<tk2dSprite>().color.a > 0.99)
			{
				isFadeOut =true;
				isFadein =false;
			}
		}
	
	}
}

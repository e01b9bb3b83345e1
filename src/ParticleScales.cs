using UnityEngine;

public class ParticleScales : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // With pingPong, the scale loops between the starting scale and 1, taking 0.5 s each way.
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y",1f,
            "time", 0.5f, "easetype", iTween.EaseType.linear,"looptype",iTween.LoopType.pingPong));
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

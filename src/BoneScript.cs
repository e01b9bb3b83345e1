using UnityEngine;

public class BoneScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DMAD.Instance.LogScreen ("Bone Replacement Scene");
	}

	public void NextButton ()
	{
		// Records the finished level id and raises the stored GameLevel to 12 only if lower, so
		// replaying never lowers progress.
		GameManager.Instance.LevelId = 11;
		if(PlayerPrefs.GetInt("GameLevel")<12)
			PlayerPrefs.SetInt("GameLevel",12);
		Application.LoadLevel("LevelSelection");
		
	}

	public void BackButton ()
	{
		Application.LoadLevel("LevelSelection");
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}

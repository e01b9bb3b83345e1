using UnityEngine;

public class OperationMain : MonoBehaviour {

	// Use this for initialization
	void Start () {
	    DMAD.Instance.LogScreen("Foot Operation Scene");

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void NextButton()
	{
		// Records this level's id, then raises the saved unlock to 11, never lowering a higher
		// value.
		GameManager.Instance.LevelId=10;
		// GetInt returns 0 when the key is absent, so a fresh save also unlocks up to 11.
		int GameLevel = PlayerPrefs.GetInt ("GameLevel");
		if(GameLevel < 11)
		{
			PlayerPrefs.SetInt ("GameLevel",11);
		}
		Application.LoadLevel("LevelSelection");
	}
	public void BackButton()
	{
		Application.LoadLevel("LevelSelection");
	}
}

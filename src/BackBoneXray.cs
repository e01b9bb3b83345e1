/*
 * Xray level screen. Its next button records LevelId 5 and raises the saved GameLevel to at least
 * 6, then returns to level selection, which highlights button 5.
 */
using UnityEngine;

public class BackBoneXray : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DMAD.Instance.LogScreen ("BackBone Xray Scene");
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick(){
		Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick(){
		GameManager.Instance.LevelId=5;
		GameManager.Instance.ToolCounter =0;
		int GameLevel = PlayerPrefs.GetInt ("GameLevel");
		if (GameLevel < 6) {
						PlayerPrefs.SetInt ("GameLevel", 6);
				}
				Application.LoadLevel("LevelSelection");
		
		
	}
	// Update is called once per frame
	void Update () {
	
	}
}

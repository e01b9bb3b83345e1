/*
 * Back treatment level. Tapping a bottle cap hides it and enables the Animator and BoxCollider of
 * the matching tool, so the plucker and the injection are only usable once their caps are removed.
 * Next stores LevelId 6 and raises GameLevel to at least 7.
 */
using UnityEngine;

public class BackTreatment : MonoBehaviour {

	public GameObject BottleCap;
	public GameObject InjectionBottleCap;
	public GameObject Plucker;
	public GameObject Injection;
	// Use this for initialization
	void Start () 
	{
		DMAD.Instance.LogScreen ("BackBone Treatement Scene");
		GameManager.Instance.isScene = true;
	}

	public void onbackbuttonclick(){
		Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick(){
		GameManager.Instance.LevelId=6;
		GameManager.Instance.ToolCounter =0;
		int GameLevel = PlayerPrefs.GetInt ("GameLevel");
		if (GameLevel < 7) {
			PlayerPrefs.SetInt ("GameLevel", 7);
		}
		
		Application.LoadLevel("LevelSelection");
	}
	
	public void OnBottleCapClick()
	{
		BottleCap.SetActive (false);
		Plucker.GetComponent<Animator> ().enabled = true;
		Plucker.GetComponent<BoxCollider> ().enabled = true;
	}
	
	public void OnInjectionBottleCapClick()
	{
		InjectionBottleCap.SetActive (false);
		Injection.GetComponent<Animator> ().enabled = true;
		Injection.GetComponent<BoxCollider> ().enabled = true;
	}
	// Update is called once per frame
	void Update () 
	{
	
	}
}

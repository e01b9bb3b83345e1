/*
 * Runs the back-bone surgery level as a chain of taps and iTween completion callbacks. The first
 * retractor slides away, and only then is the second one enabled. Tapping the second retractor
 * starts two tweens whose callbacks remove the rods and reveal the wound. Progress is saved to
 * PlayerPrefs before the scene changes.
 */
using UnityEngine;

public class BackBoneSurgery : MonoBehaviour {


	public GameObject Retracter1;
	public GameObject Retracter2;
	public GameObject pointer;
	public GameObject Backview2;
	public GameObject woundanim;

	public GameObject Wound2;
	public GameObject Rods;
	public GameObject Pin;
	public GameObject screwAfterTightening;
	// Use this for initialization
	void Start () {
		DMAD.Instance.LogScreen ("BackBone Surgery Scene");
		GameManager.Instance.isScene = true;
	}
	
	public void onbackbuttonclick(){
		Application.LoadLevel("LevelSelection");
	}
	public void onnextbuttonclick(){
		// Unlike the other levels, this one continues to LastScene. GameLevel is only ever raised,
		// so a stored 10 stays 10.
		GameManager.Instance.LevelId=7;
		GameManager.Instance.ToolCounter =0;
		int GameLevel = PlayerPrefs.GetInt ("GameLevel");
		if (GameLevel < 8) {
						PlayerPrefs.SetInt ("GameLevel", 8);
				}
				
		Application.LoadLevel("LastScene");
		
		
	}

	public void OnRetracter1Click()
	{
		// When the 1 second slide ends, iTween calls OpenRetracter2Button on this object, so
		// Retracter2 cannot be tapped before Retracter1 has moved.
		iTween.MoveTo(Retracter1,iTween.Hash("x",6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenRetracter2Button"));
		pointer.SetActive (false);
	}

	public void OpenRetracter2Button()
	{
		Retracter2.GetComponent<tk2dButton> ().enabled = true;
		pointer.transform.position = Retracter2.transform.position;
		pointer.SetActive(true);
		}
	public void OnRetracter2Click()
	{
		// The two tweens end at different times: RemoveRods fires after 1 second and ShowWound2
		// after 2 seconds.
		iTween.MoveTo(Retracter2,iTween.Hash("x",-6f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveRods"));
		iTween.MoveTo (Backview2, iTween.Hash ("x", 0f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowWound2"));
		Backview2.SetActive (true);
		woundanim.SetActive (true);
		pointer.SetActive(false);
	}

	public void ShowWound2()
	{
		pointer.SetActive(false);

		// Hides child index 4 of the wound animation and all of its children, while the Pin slides
		// to y -4.
		woundanim.transform.GetChild (4).gameObject.SetActiveRecursively (false);

		iTween.MoveTo (Pin, iTween.Hash ("y",-4f, "time", 0.3f));
		Wound2.SetActive (true);
		Wound2.GetComponent<Animator> ().enabled = false;
	}

	public void RemoveRods()
	{
		Rods.SetActive (false);
		screwAfterTightening.SetActive (false);
	}
	// Update is called once per frame
	void Update () {
	
	}
}

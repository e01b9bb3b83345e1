/*
 * Main menu: play opens level selection, the rate and more-fun buttons open URLs supplied by DMAD,
 * and Escape toggles the exit panel.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {

	public GameObject ExitPanel;
	public GameObject LoadingScreen;
	// Use this for initialization
	void Start () 
	{

		DMAD.Instance.LogScreen ("Main Menu Scene");


		// The loading screen appears only when isShowAd is already true on entry. Setting it to
		// true afterwards makes later returns to the menu show it, as long as GameManager keeps
		// that value.
		if (GameManager.Instance.isShowAd) {
			LoadingScreen.SetActive (true);

		}
		GameManager.Instance.isShowAd = true;


	}


	public void onPlayClick()
	{
		Application.LoadLevel("LevelSelection");
	}



	public void onRateUsClick()
	{
		Application.OpenURL(DMAD.Instance.ShowRateUs());
	}
	
	public void onMoreFunClick()
	{
		Application.OpenURL(DMAD.Instance.ShowMoreFun());
	}
	
	public void onExitClick()
	{
		Application.Quit();
	}
	

	// Update is called once per frame
	void Update () 
	{

		if(Input.GetKeyDown(KeyCode.Escape))
		{
			if(ExitPanel.activeSelf)
				ExitPanel.SetActive(false);
			else ExitPanel.SetActive(true);
		}
	
	}
}

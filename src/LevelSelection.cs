/*
 * Builds the level map from the saved GameLevel: the first GameLevel buttons are enabled and their
 * locks hidden, the glow marks the highest unlocked button, and the background pans toward it.
 * When a finished level has set LevelId, that value sets the glow and pan instead. Each level
 * button logs its choice, sets isDental and loads its scene.
 */
using UnityEngine;

public class LevelSelection : MonoBehaviour {

	public GameObject Background;
	public GameObject Glow;
	public GameObject Buttons;
	public GameObject Locks;
	public GameObject LoadingScreen;
	
	/// <summary>
	/// Count of unlocked levels read from PlayerPrefs. It is 0 when nothing has been saved, which
	/// leaves every button locked.
	/// </summary>
	private int GameLevel;
	// Use this for initialization
	void Start () {
		
		DMAD.Instance.LogScreen ("Level Selection Scene");

		// The loading overlay is shown on every entry to this scene.
		LoadingScreen.SetActive (true);

		GameLevel = PlayerPrefs.GetInt ("GameLevel");

		// Buttons and Locks are indexed in step, so child i of each belongs to level i+1. Both
		// need at least GameLevel children, or GetChild throws.
		for (int i=0; i<GameLevel; i++) {
		
			Buttons.transform.GetChild (i).GetComponent<tk2dButton>().enabled = true;
		
			Locks.transform.GetChild(i).gameObject.SetActive(false); 
		
		}

		// Skipped at 0, since index GameLevel - 1 would be -1. With GameLevel 3 the glow sits on
		// child 2, the Level-3 button.
		if( GameLevel > 0)
			Glow.transform.position = Buttons.transform.GetChild(GameLevel - 1).transform.position;
		

		// LevelId 0 means no level has reported back, so the pan target comes from GameLevel
		// alone. GameLevel 1 and values above 12 match no case and leave the background in place.
		// The pairs 2 and 3, and 6 and 7, share a target.
		if(GameManager.Instance.LevelId == 0 )
		{
			if(GameLevel == 2){
				iTween.MoveTo(Background,iTween.Hash("x",-2.247054f,"y",0.7692219f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 3){
				iTween.MoveTo(Background,iTween.Hash("x",-2.247054f,"y",0.7692219f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 4){
				// For example, GameLevel 4 pans to (-0.6219039, 0.7350054) over 1 second, the same
				// target that LevelId 3 uses.
				iTween.MoveTo(Background,iTween.Hash("x",-0.6219039f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 5){
				iTween.MoveTo(Background,iTween.Hash("x",0.3142376f,"y",1.553522f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 6){
				iTween.MoveTo(Background,iTween.Hash("x",1.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 7){
				iTween.MoveTo(Background,iTween.Hash("x",1.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 8){
				iTween.MoveTo(Background,iTween.Hash("x",2.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 9){
				iTween.MoveTo(Background,iTween.Hash("x",2.181134f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 10){
				iTween.MoveTo(Background,iTween.Hash("x",-0.6219039f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
			}
			if(GameLevel == 11){
				iTween.MoveTo(Background,iTween.Hash("x",-0.3356578f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));

			}

			if(GameLevel == 12){
				iTween.MoveTo(Background,iTween.Hash("x",-3.380136f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
			}



		}

		// A finished level's next button sets LevelId n. This puts the glow on child n, the button
		// after that level, and pans to the same target as GameLevel n+1. For example,
		// BackBoneXray sets 5, so child 5 glows and the pan goes to (1.913105, 0.7350054). At most
		// one of these blocks matches.
		if(GameManager.Instance.LevelId == 1)
		{
			Glow.transform.position = Buttons.transform.GetChild(1).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-2.247054f,"y",0.7692219f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 2)
		{
			Glow.transform.position = Buttons.transform.GetChild(2).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-2.247054f,"y",0.7692219f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 3)
		{
			Glow.transform.position = Buttons.transform.GetChild(3).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-0.6219039f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 4)
		{
			Glow.transform.position = Buttons.transform.GetChild(4).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",0.3142376f,"y",1.553522f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 5)
		{
			Glow.transform.position = Buttons.transform.GetChild(5).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",1.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 6)
		{
			Glow.transform.position = Buttons.transform.GetChild(6).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",1.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));	}

		if(GameManager.Instance.LevelId == 7)
		{
			Glow.transform.position = Buttons.transform.GetChild(7).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",2.913105f,"y",0.7350054f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 8)
		{
			Glow.transform.position = Buttons.transform.GetChild(8).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",2.181134f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 9)
		{
			Glow.transform.position = Buttons.transform.GetChild(9).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-0.6219039f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 10)
		{
			Glow.transform.position = Buttons.transform.GetChild(10).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-0.3356578f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		if(GameManager.Instance.LevelId == 11)
		{
			Glow.transform.position = Buttons.transform.GetChild(11).transform.position;
			iTween.MoveTo(Background,iTween.Hash("x",-3.380136f,"y",-2.371447f,"time",1f,"easetype",iTween.EaseType.linear));
		}
		
	}

	/// <summary>
	/// Levels 1 to 7 set isDental false and levels 8 to 12 set it true. Apart from that, the
	/// handlers differ only in the logged label and the scene they load.
	/// </summary>
	public void onLevel1Click()
	{
		DMAD.Instance.LogScreen ("Level-1 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("checkUpScene");
	}

	public void onLevel2Click()
	{	DMAD.Instance.LogScreen ("Level-2 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("skinCuttingScene");	
	}	

	public void onLevel3Click()
	{	DMAD.Instance.LogScreen ("Level-3 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("RibsCuttingScene");	
	}

	public void onLevel4Click()
	{	DMAD.Instance.LogScreen ("Level-4 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("HeartReplaceScene");	
	}

	public void onLevel5Click()
	{	DMAD.Instance.LogScreen ("Level-5 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("BackBoneXray");	
	}

	public void onLevel6Click()
	{	DMAD.Instance.LogScreen ("Level-6 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("BackTreatMent");	
	}

	public void onLevel7Click()
	{	DMAD.Instance.LogScreen ("Level-7 Selected");
		GameManager.Instance.isDental = false;
		Application.LoadLevel("BackBoneSurgery");
	}

	public void onLevel8Click()
	{	DMAD.Instance.LogScreen ("Level-8 Selected");
		// First handler to set isDental true; this holds through level 12.
		GameManager.Instance.isDental = true;
		Application.LoadLevel("FootCheckUpScene");	
	}

	public void onLevel9Click()
	{	DMAD.Instance.LogScreen ("Level-9 Selected");
		GameManager.Instance.isDental = true;
		Application.LoadLevel("CleaningScene");	
	}

	public void onLevel10Click()
	{	DMAD.Instance.LogScreen ("Level-10 Selected");
		GameManager.Instance.isDental = true;
		Application.LoadLevel("OperationScene");	
	}
	public void onLevel11Click()
	{	DMAD.Instance.LogScreen ("Level-11 Selected");
		GameManager.Instance.isDental = true;
		Application.LoadLevel("BoneScene");	
	}

	public void onLevel12Click()
	{	DMAD.Instance.LogScreen ("Level-12 Selected");
		GameManager.Instance.isDental = true;
		Application.LoadLevel("StitchScene");	
	}

	/// <summary>
	/// Returns to the main menu without changing GameManager or PlayerPrefs.
	/// </summary>
	public void onHomeClick()
	{
		Application.LoadLevel("MainMenu");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}

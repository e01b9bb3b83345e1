/*
 * Drives a checkup scene through a fixed series of tools. Button handlers show pointers, and
 * collision handlers finish a step and usually call callShowNextTool. callShowNextTool advances
 * GameManager.ToolCounter and swaps which gpTools entry is visible. The picker step retargets its
 * DragAndColide from the cotton to the gel bottle. The oxy-wire step ends by showing the balloons
 * and next button, and NextScene or PreviousScene then reset the counter and return to
 * LevelSelection.
 */
using UnityEngine;
using System.Collections;

public class CheckUpScene : MonoBehaviour 
{
	/// <summary>
	/// Indexed by GameManager.Instance.ToolCounter; it needs one more entry than the number of
	/// tools that get completed.
	/// </summary>
	public GameObject[] gpTools;
	public GameObject character1,blinking,picker,cotton,gelBottle,cap,gel,pointer,injectionPerform,injectionBtn,injectionPointer,oxyWire,oxyPointer;

	public GameObject Balloons,ToolParticle,nextButton;


	void Start () 
	{
		DMAD.Instance.LogScreen("Heart Checkup Scene");

		character1.SetActive(true);
	}

	public void ClothBtnPressed()
	{
		pointer.SetActive(true);
	}

	public void CapPressed()
	{
		cap.SetActive(false);
		picker.GetComponent <BoxCollider>().enabled = true;
		picker.GetComponent <ScaleUpDown>().enabled = true;

		cotton.GetComponent <ScaleUpDown>().enabled = true;

	}

	public void injectionBtnPressed()
	{
		injectionPointer.SetActive(true);
	}

	public void OxyBtnPressed()
	{
		oxyWire.SetActive(true);
		oxyPointer.SetActive(true);
	}

	public void ClothCollidedWithTooth()
	{
		pointer.SetActive(false);

		// The character sprite changes only if character1 is active in the hierarchy, but the tool
		// still advances either way.
		if(character1.activeInHierarchy)
		{
			character1.GetComponent <tk2dSprite>().SetSprite("character");
			character1.transform.GetChild(0).gameObject.SetActive(false);
			character1.GetComponent <AudioSource>().Play();
		}

		callShowNextTool();
	}

	public void InjectionCollidedWithPointer()
	{
		injectionBtn.SetActive(false);
		injectionPointer.SetActive(false);
		injectionPerform.SetActive(true);
	}

	public void pickerCollidedWithCotton()
	{
		// Re-arms the same DragAndColide for its second leg: the next hit is gelBottle, and it
		// then calls pickerCollidedWithBottle.
		picker.GetComponent <DragAndColide>().isDragging = false;

		cotton.SetActive(false);
		picker.GetComponent <tk2dSprite>().SetSprite("picker2");
		picker.GetComponent <DragAndColide>().collisionObject = gelBottle;
		picker.GetComponent <DragAndColide>().targetFunction = "pickerCollidedWithBottle";
	}

	public void pickerCollidedWithBottle()
	{
		picker.transform.localScale = new Vector3(1f,1f);
		gelBottle.GetComponent <BoxCollider>().enabled = false;

		picker.GetComponent <Animator>().enabled = true;
	}

	public void OxyWireCollidedWithPointer()
	{
		gpTools[2].GetComponent <AudioSource>().Play();
		oxyPointer.SetActive(false);

		oxyWire.transform.localScale = new Vector3(1f,1f);
		oxyWire.GetComponent <moveTo>().enabled = true;

		StartCoroutine(MoveOxyOut());
	}


	IEnumerator MoveOxyOut()
	{
		// moveTo runs for 1.1 s, the wire rests for 3 s, and then moveTo is re-enabled with
		// MoveOutOfScreen set.
		yield return new WaitForSeconds(1.1f);
		oxyWire.GetComponent <moveTo>().enabled = false;

		yield return new WaitForSeconds(3f);
		oxyWire.GetComponent <moveTo>().MoveOutOfScreen = true;
		oxyWire.GetComponent <moveTo>().enabled = true;

		Balloons.SetActive(true);	
		nextButton.SetActive(true);
	}
		
	public void callShowNextTool()
	{
		// Turning ToolParticle off and back on restarts it each time.
		ToolParticle.SetActive(false);
		ToolParticle.SetActive(true);
		SoundEffectHelper.Instance.ToolCompletionSound();

		Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
		// Example: ToolCounter 0 becomes 1, hiding gpTools[0] and showing gpTools[1].
		GameManager.Instance.ToolCounter ++;
		gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);

	}

	public void NextScene()
	{
		GameManager.Instance.LevelId = 1;
		GameManager.Instance.ToolCounter = 0;
		int GameLevel = PlayerPrefs.GetInt("GameLevel");
		
		// Raises the saved GameLevel to 2 but never lowers it; a missing key reads as 0.
		if(GameLevel < 2)
		{
			PlayerPrefs.SetInt("GameLevel",2);
		}
		Application.LoadLevel("LevelSelection");
	}

	public void PreviousScene()
	{
		// Resetting ToolCounter makes the next scene start at gpTools[0].
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("LevelSelection");
	}
}

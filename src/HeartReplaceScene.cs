/*
 * Runs the heart replacement as ordered steps shared through veinWiresCounter and
 * GameManager.ToolCounter. Clamps go green, then purple, then brown, each hit revealing the next,
 * and brown advances the tool. Three wire hits in any order count veinWiresCounter up to 3, which
 * brings in the scan machine and then the next tool. The new heart hit clears the wires and tray
 * tools away. Three joint hits count the counter back to 0 and reveal the balloons and next
 * button.
 */
using UnityEngine;
using System.Collections;

public class HeartReplaceScene : MonoBehaviour 
{
	public GameObject greenClamp,purpleClamp,brownClamp,greenCPointer,purpleCPointer,brownCPointer,Scissor,VeinPointers,Heart,heartInTray,tray,greenWire,purpleWire,brownWire,greenVPointer,brownVPointer,purpleVPointer;
	public GameObject ScanMachine,current,wires;
	/// <summary>
	/// Shared by both phases: the wire handlers raise it to 3, and the joint handlers lower it from
	/// 3 to 0.
	/// </summary>
	int veinWiresCounter;
	public GameObject newHeart,IceBox,leftJoint,rightJoint,middleJoint;
	public GameObject nextButton,Balloons,ToolParticle;
	public GameObject[] gpTools;

	public tk2dCamera MyCamera;

	void Start () 
	{
		DMAD.Instance.LogScreen("Heart Replace Scene");
		Heart.GetComponent <Animator>().Play("HeartBeatingAni");

	}

	public void GreenClampBtnPressed()
	{
		greenCPointer.SetActive(true);
	}

	public void PurpleClampBtnPressed()
	{
		purpleCPointer.SetActive(true);
	}

	public void BrownClampBtnPressed()
	{
		brownCPointer.SetActive(true);
	}

	public void ScissorBtnPressed()
	{
		VeinPointers.SetActive(true);
		Scissor.GetComponent <ImageChanging>().enabled = true;

		gpTools[1].GetComponent <AudioSource>().Play();
	}

	/// <summary>
	/// Each wire button shows only its own pointer and hides the other two. The joint buttons reuse
	/// these same three pointers.
	/// </summary>
	public void GreenWireBtnPressed()
	{
		greenVPointer.SetActive(true);
		brownVPointer.SetActive(false);
		purpleVPointer.SetActive(false);
	}

	public void BrownWireBtnPressed()
	{
		greenVPointer.SetActive(false);
		brownVPointer.SetActive(true);
		purpleVPointer.SetActive(false);
	}

	public void PurpleWireBtnPressed()
	{
		greenVPointer.SetActive(false);
		brownVPointer.SetActive(false);
		purpleVPointer.SetActive(true);
	}
	public void NewHeartBtnPressed()
	{
		// The new heart reuses the brown pointer as its drop target.
		brownVPointer.SetActive(true);
	}

	public void leftJointBtnPressed()
	{
		greenVPointer.SetActive(true);
		brownVPointer.SetActive(false);
		purpleVPointer.SetActive(false);
		// Pressing the left joint button also hides the scan machine.
		ScanMachine.SetActive(false);

	}

	public void middleJointBtnPressed()
	{
		greenVPointer.SetActive(false);
		brownVPointer.SetActive(true);
		purpleVPointer.SetActive(false);
	}

	public void rightJointBtnPressed()
	{
		greenVPointer.SetActive(false);
		brownVPointer.SetActive(false);
		purpleVPointer.SetActive(true);
	}

	// Clamp With Pointer

	public void greenClampCollidedWithPointer()
	{
		greenClamp.SetActive(false);
		purpleClamp.SetActive(true);
		// Pausing the "ScaleBy" tween and then resetting scale keeps the pointer from freezing
		// partway through its pulse. The pointer is then replaced by its first child.
		iTween.Pause(greenCPointer, "ScaleBy");
		greenCPointer.transform.localScale = new Vector3(1f,1f);
		greenCPointer.GetComponent <MeshRenderer>().enabled = false;
		greenCPointer.transform.GetChild(0).gameObject.SetActive(true);
	}

	public void purpleClampCollidedWithPointer()
	{
		purpleClamp.SetActive(false);
		brownClamp.SetActive(true);
		iTween.Pause(purpleCPointer, "ScaleBy");
		purpleCPointer.transform.localScale = new Vector3(1f,1f);
		purpleCPointer.GetComponent <MeshRenderer>().enabled = false;
		purpleCPointer.transform.GetChild(0).gameObject.SetActive(true);
	}

	public void brownClampCollidedWithPointer()
	{
		brownClamp.SetActive(false);
		iTween.Pause(brownCPointer, "ScaleBy");
		brownCPointer.transform.localScale = new Vector3(1f,1f);
		brownCPointer.GetComponent <MeshRenderer>().enabled = false;
		brownCPointer.transform.GetChild(0).gameObject.SetActive(true);
		callShowNextTool();
	}

	//wires

	public void greenWireCollidedWithPointer()
	{
		wires.GetComponent <AudioSource>().Play();
		greenWire.GetComponent <BoxCollider>().enabled = false;

		// Snaps the wire to a fixed local spot, with its collider off so it cannot be hit again.
		greenWire.transform.localPosition = new Vector3(-0.41f,2.29f,1.00f);
		greenVPointer.SetActive(false);
		greenWire.GetComponent <tk2dSprite>().SortingOrder = 4;

		veinWiresCounter ++;

		// Order does not matter: for example green, purple, brown gives 1, 2, 3, and the third hit
		// starts the scan.
		if(veinWiresCounter == 3)
		{
			ScanMachine.SetActive(true);
			StartCoroutine(ActivateScanningCurrent());
		}
	}

	public void brownWireCollidedWithPointer()
	{
		wires.GetComponent <AudioSource>().Play();
		brownWire.GetComponent <BoxCollider>().enabled = false;

		brownWire.transform.localPosition = new Vector3(0.22f,2.53f,1.00f);
		brownVPointer.SetActive(false);
		brownWire.GetComponent <tk2dSprite>().SortingOrder = 4;

		veinWiresCounter ++;

		if(veinWiresCounter == 3)
		{
			ScanMachine.SetActive(true);
			StartCoroutine(ActivateScanningCurrent());
		}
	}

	public void purpleWireCollidedWithPointer()
	{
		wires.GetComponent <AudioSource>().Play();
		purpleWire.GetComponent <BoxCollider>().enabled = false;

		purpleWire.transform.localPosition = new Vector3(0.71f,2.6f,1.00f);
		purpleVPointer.SetActive(false);
		purpleWire.GetComponent <tk2dSprite>().SortingOrder = 4;

		veinWiresCounter ++;

		if(veinWiresCounter == 3)
		{
			ScanMachine.SetActive(true);
			StartCoroutine(ActivateScanningCurrent());
		}
	}

	public void NewHeartCollidedWithPointer()
	{
		// Stops the sound that the scan machine's first child plays.
		ScanMachine.transform.GetChild(0).gameObject.GetComponent <AudioSource>().Stop();
		brownVPointer.SetActive(false);


		IceBox.SetActive(true);
		IceBox.GetComponent <moveTo>().enabled = false;

		newHeart.GetComponent <ScaleUpDown>().enabled = false;
		newHeart.GetComponent <BoxCollider>().enabled = false;
		newHeart.transform.localScale = new Vector3(1f,1f);
		newHeart.transform.localPosition =  new Vector3(0.2f,2.8f,1);
		newHeart.GetComponent <Animator>().enabled = true;

		// Enables moveTo on tool 2, the wires and the ice box, the last with MoveOutOfScreen set.
		gpTools[2].GetComponent <moveTo>().enabled = true;
		wires.GetComponent <moveTo>().enabled = true;
		IceBox.GetComponent <moveTo>().MoveOutOfScreen = true;
		IceBox.GetComponent <moveTo>().enabled = true;

		// Advances by method name after 1 s, letting the moves start first.
		Invoke("callShowNextTool",1);
	}

	public void LeftJointCollidedWithPointer()
	{
		gpTools[4].GetComponent <AudioSource>().Play();
		leftJoint.GetComponent <BoxCollider>().enabled = false;
		leftJoint.transform.localPosition = new Vector3(-0.35f,2.35f,1.00f);
		greenVPointer.SetActive(false);

		// Works only after all three wires are in, which set the counter to 3. The third joint, in
		// any order, then reaches 0.
		veinWiresCounter--;
		if(veinWiresCounter == 0)
		{
			Balloons.SetActive(true);	
			nextButton.SetActive(true);
		}
	}

	public void MiddleJointCollidedWithPointer()
	{
		gpTools[4].GetComponent <AudioSource>().Play();
		middleJoint.GetComponent <BoxCollider>().enabled = false;
		middleJoint.transform.localPosition = new Vector3(0.11f,2.74f,1.00f);
		brownVPointer.SetActive(false);

		veinWiresCounter--;

		if(veinWiresCounter == 0)
		{
			Balloons.SetActive(true);	
			nextButton.SetActive(true);
		}
	}

	public void RightJointCollidedWithPointer()
	{
		gpTools[4].GetComponent <AudioSource>().Play();
		rightJoint.GetComponent <BoxCollider>().enabled = false;
		rightJoint.transform.localPosition = new Vector3(0.69f,2.67f,1.00f);
		purpleVPointer.SetActive(false);

		veinWiresCounter--;

		if(veinWiresCounter == 0)
		{
			Balloons.SetActive(true);	
			nextButton.SetActive(true);
		}
	}

	IEnumerator ActivateScanningCurrent()
	{
		// After 1 s the scan machine's moveTo stops and current is shown; 1 s later the tool
		// advances.
		yield return new WaitForSeconds(1);
		ScanMachine.GetComponent <moveTo>().enabled = false;
		current.SetActive(true);

		yield return new WaitForSeconds(1);
		callShowNextTool();
	}

	public void callShowNextTool()
	{
		ToolParticle.SetActive(false);
		ToolParticle.SetActive(true);
		SoundEffectHelper.Instance.ToolCompletionSound();

		Debug.Log("show tool number = " + GameManager.Instance.ToolCounter);
		GameManager.Instance.ToolCounter ++;

		// The new tool is shown before the previous one is hidden. Going to 3 or to 4 keeps
		// gpTools[2] or gpTools[3] visible: for example, 2 becomes 3, showing gpTools[3] while
		// gpTools[2] stays. Going from 1 to 2 hides gpTools[1] and also turns on the wires.
		gpTools[GameManager.Instance.ToolCounter].SetActive(true);

		if(GameManager.Instance.ToolCounter != 3 && GameManager.Instance.ToolCounter != 4)
		{
			gpTools[GameManager.Instance.ToolCounter-1].SetActive(false);
		}

		if(GameManager.Instance.ToolCounter == 2)
		{
			wires.SetActive(true);
		}

	}


	public void NextScene()
	{
		GameManager.Instance.ToolCounter = 0;

		// Saves SaveplayerPrefs as "stagesUnlocked" through StageSelected, then goes on to
		// RibsJoiningScene instead of LevelSelection.
		GameManager.Instance.StageSelected = GameManager.Instance.SaveplayerPrefs;
		PlayerPrefs.SetInt("stagesUnlocked",GameManager.Instance.StageSelected);

		Application.LoadLevel("RibsJoiningScene");

	}

	public void PreviousScene()
	{
		GameManager.Instance.ToolCounter = 0;
		Application.LoadLevel("LevelSelection");
	}
}

/*
 * Exposes parameterless public methods that act on a shared CheckUpScene: showing the gel,
 * switching the picker sprite to "picker3", playing the third tool's sound, advancing to the next
 * tool, and revealing the balloons and next button.
 */
using UnityEngine;

public class AnimationMethods : MonoBehaviour 
{
	public CheckUpScene CheckUpScene_Objects;

	void Start () 
	{
	
	}

	public void cottonIsColliding()
	{
		CheckUpScene_Objects.gel.SetActive(true);
	}

	public void changeCottonImage()
	{
		CheckUpScene_Objects.picker.GetComponent <tk2dSprite>().SetSprite("picker3");
	}

	public void MoveBackTeeth()
	{
		CheckUpScene_Objects.gpTools[2].GetComponent <AudioSource>().Play();
	}

	public void ShowSkinLayerAfterCut()
	{
	}

	public void ShowDrillHole()
	{
	}

	public void ShowNextTool()
	{
		CheckUpScene_Objects.callShowNextTool();
	}

	public void ShowNextBtn()
	{
		CheckUpScene_Objects.Balloons.SetActive(true);	
		CheckUpScene_Objects.nextButton.SetActive(true);

	}

}

/*
 * Drags a picker that carries bones one at a time from collisionObjects to a tray. On start it
 * slides to XPos_moveOnActive. Pressing it plays a sound, sends targetFunctionOnClick to
 * targetObject and records the grab offset. Dragging follows the mouse and compares
 * collidingObject's bounds, first with free bones and then, once a bone is held, with the tray.
 * The scene's BonePicker first child being active is the shared "bone held" flag. After the third
 * deposit, a coroutine moves the picker off screen and advances the scene's tool.
 */
using UnityEngine;
using System.Collections;

[RequireComponent (typeof (BoxCollider))]
[RequireComponent (typeof (AudioSource))]

public class BonePartsPicker: MonoBehaviour 
{
	public RibsJoiningScene BoneCureScene_Objects;

	private Vector3 screenPoint;
	private Vector3 offset;
	private Quaternion startRotation;
	public GameObject collidingObject;
	public GameObject targetObject;
	public string targetFunction,targetFunctionOnClick;
	public AudioClip Pressing;
	/// <summary>
	/// Changing time also changes the click rotation; it does not change the fixed 1 s slide in
	/// Start or the 0.5 s tray moves.
	/// </summary>
	public float XPos_moveOnActive,rotationDegree_OnClick,delayTime,time;
	/// <summary>
	/// isDragging acts as an input lock rather than a drag state: while it is true, OnMouseDrag and
	/// OnMouseUp return at once.
	/// </summary>
	public bool isDragging,rotateFlag,sizeFlag,changeToolFlag;
	private Vector3 startPosition;
	/// <summary>
	/// Counts deposits and indexes BoneInTray: deposit n shows BoneInTray[n-1].
	/// </summary>
	private int bonesPicked;
	public GameObject[] collisionObjects;
	public GameObject[] BoneInTray;
	public bool isCollided;

	void Start ()
	{
		if(gameObject.GetComponent <AudioSource>() == null)
		{
			gameObject.AddComponent <AudioSource>();
		}

		gameObject.GetComponent <AudioSource>().playOnAwake = false;
		gameObject.GetComponent <AudioSource>().clip = Pressing;
		startRotation = gameObject.transform.localRotation;

		iTween.MoveTo(gameObject,iTween.Hash("x",XPos_moveOnActive,"y", gameObject.transform.position.y,"time",1f,"easeType",iTween.EaseType.linear));
	}
	
	void OnMouseDown()
	{
		gameObject.GetComponent <AudioSource>().Play();

		startPosition = gameObject.transform.position;

		// SendMessage requires some component on targetObject to have a method with this name, or
		// Unity logs an error.
		targetObject.SendMessage(targetFunctionOnClick);
		screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
		// The offset keeps the grab point under the cursor, so the picker does not jump to centre
		// on the mouse.
		offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

		// Pauses the idle scale pulse while held; OnMouseUp resumes it only when no bone is
		// held.
		iTween.Pause(gameObject, "ScaleTo");

		// With changeToolFlag set, the picker swaps its mesh for its first child instead of
		// growing to 1.2 scale.
		if (changeToolFlag)
		{
			gameObject.GetComponent <MeshRenderer>().enabled = false;
			gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		else
		{
			gameObject.transform.localScale = new Vector3(1.2f,1.2f);
		}

		if(rotateFlag)
		{
			iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x,"y", gameObject.transform.localRotation.eulerAngles.y ,"z", rotationDegree_OnClick, "time", time,"easeType",iTween.EaseType.linear));	
		}
	}
	
	
	void OnMouseUp ()
	{
		if(isDragging)
			return;

		// Release restores rotation and scale. A picker holding a bone (isCollided) stays where it
		// was dropped with its pulse still paused; otherwise it snaps back to startPosition.
		gameObject.transform.rotation = startRotation;
		gameObject.transform.localScale = new Vector3(1f , 1f );


		if(!isCollided)
		{
			gameObject.transform.position = startPosition;
			iTween.Resume(gameObject, "ScaleTo");
		}
	}

	void OnMouseDrag()
	{
		if(isDragging)
			return;

		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

		transform.position = curPosition;
	

		// Each element takes the first branch only if it is active with an enabled BoxCollider. A
		// picked bone is deactivated, so on later drags its slot falls into the else branch, and
		// that branch tests the tray. Example: after bone 0 is picked, i = 0 checks the tray while
		// the bone is held.
		for(int i = 0;i <= collisionObjects.Length - 1;i++)
		{
			if(collidingObject != null && collisionObjects[i].activeSelf && collisionObjects[i].GetComponent <BoxCollider>() != null &&  collisionObjects[i].GetComponent <BoxCollider>().enabled == true)
			{
				// A bone is picked only while none is held, so the picker carries at most one at a
				// time.
				if(!BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
				{
					if (collidingObject.GetComponent <BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent <BoxCollider>().bounds))
					{
						isCollided = true;

						collisionObjects[i].SetActive (false);
						BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(true);
						BoneCureScene_Objects.BonePicker.GetComponent <MeshRenderer>().enabled = false;

						//move tray
						iTween.MoveTo(BoneCureScene_Objects.tray,iTween.Hash("x",-1.77f,"y", BoneCureScene_Objects.tray.transform.position.y,"time",0.5f,"easeType",iTween.EaseType.linear));
					}
				}
			}
			else if(BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.activeSelf)
			{
				if (collidingObject.GetComponent <BoxCollider>().bounds.Intersects(BoneCureScene_Objects.tray.GetComponent <BoxCollider>().bounds))
				{
					// Locks input until the tray tween completes and its oncomplete calls
					// EnableDrag.
					isDragging = true;
					isCollided = false;
					bonesPicked ++;
					Debug.Log("colliding" + bonesPicked);

					BoneCureScene_Objects.BonePicker.transform.GetChild(0).gameObject.SetActive(false);
					BoneCureScene_Objects.BonePicker.GetComponent <MeshRenderer>().enabled = true;
					BoneInTray[bonesPicked-1].SetActive(true);
					iTween.MoveTo(BoneCureScene_Objects.tray,iTween.Hash("x",-5.18f,"y", BoneCureScene_Objects.tray.transform.position.y,"time",0.5f,"easeType",iTween.EaseType.linear,"oncompletetarget" ,gameObject,"oncomplete", "EnableDrag"));

					// On the third deposit, the tray collider is disabled so nothing more can be
					// dropped, and the exit sequence starts.
					if(bonesPicked >= 3)
					{
						BoneCureScene_Objects.tray.GetComponent <BoxCollider>().enabled = false;
						StartCoroutine(MoveBonePickerOut());
					}
				}
			}
		}

	}

	public void EnableDrag()
	{
		isDragging = false;
	}

	IEnumerator MoveBonePickerOut()
	{
		// The tray tween's EnableDrag fires at about 0.5 s, so the lock set 1 s in is the one that
		// stays.
		yield return new WaitForSeconds(1);

		isDragging = true;
		gameObject.GetComponent <moveTo>().MoveOutOfScreen = true;
		gameObject.GetComponent <moveTo>().enabled = true;
		BoneCureScene_Objects.tray.SetActive(false);

		yield return new WaitForSeconds(1);
		BoneCureScene_Objects.callShowNextTool();
	}

	public void DisableBonesInTray()
	{
		// Hides exactly indices 0 to 2, so BoneInTray needs at least three entries.
		for (int i = 0;i <= 2;i++)
		{
			BoneInTray [i].SetActive (false);
		}
	}

}

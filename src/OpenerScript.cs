/*
 * Handles a drag of this opener onto WoundAfterCut. A press shows OpenerPointer and enlarges the
 * tool, and a release without a hit hides the pointer and returns the tool to rest. A hit with
 * that collider enabled locks the tool in place and slides Picker2 in. IsDone is never cleared, so
 * after a hit, presses and releases do nothing.
 */
using UnityEngine;

public class OpenerScript : MonoBehaviour {
	public GameObject OpenerPointer;
	public GameObject Picker2;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	bool IsDone;
	bool isDragging;
	public GameObject WoundAfterCut;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	
	}
	void OnMouseDown()
	{
		if(!IsDone)
		{
			OpenerPointer.SetActive (true);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear ));
			
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);	
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}
	void OnMouseUp()
	{
		if(!IsDone)
		{
			OpenerPointer.SetActive (false);
			// The two-argument Vector3 leaves z at 0.
			this.gameObject.transform.position=new Vector3(2.2285f,-3.7023f);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear ));
			
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging)
			return;	
		Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
		transform.position = CurPosition;
		// Both flags are set on a hit, so the rest of this drag and any later press or release are
		// ignored.
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfterCut.GetComponent<BoxCollider>().bounds)&& WoundAfterCut.GetComponent<BoxCollider>().enabled==true)
		{
			OpenerPointer.SetActive (false);
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone = true;
			isDragging = true;
			this.gameObject.transform.position=new Vector3(0.21f,0.538f,0);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.linear ));
			Picker2.SetActive (true);
			iTween.MoveTo(Picker2,iTween.Hash("x",2.1362f,"time",0.7f,"easetype",iTween.EaseType.linear));
			IsDone = true;
		}
	}	
}

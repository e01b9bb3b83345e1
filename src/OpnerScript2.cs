/*
 * Handles the second drag onto WoundAfterCut and then the scene's closing sequence. A hit with
 * that collider enabled locks the tool, disables the collider and runs a 0.2 s scale. Its
 * callback, onComplete, swaps the wound for BoneOpening, slides Point1 and this object, and sets
 * IsZoom. Update then grows the tk2d camera's ZoomFactor each frame. OnZoom, invoked 2.5 s later,
 * clears the flag and calls ZoomOut, which slides NextButton in and shows the balloons when that
 * tween ends.
 */
using UnityEngine;

public class OpnerScript2 : MonoBehaviour {
	public GameObject OpnerPointer2;
	public GameObject tk2dCam;
	public GameObject BoneOpening;
	public GameObject Point1;
	bool IsZoom;
	int Zoom = 1;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	bool IsDone;
	bool isDragging;
	public GameObject WoundAfterCut;
	public GameObject NextButton;
	public GameObject Baloons;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {	

		// At 0.005 per frame, a rate of 60 frames per second adds about 0.75 over the 2.5 s before
		// OnZoom clears the flag.
		if(IsZoom==true) {
			
			tk2dCam.GetComponent<tk2dCamera>().ZoomFactor += .005f;
			
			Invoke("OnZoom",2.5f);
		}
	}
	
	public void OnZoom()
	{
		IsZoom=false;
		ZoomOut();
	}
	public void ShowBaloons(){
		Baloons.SetActive (true);
	}
	
	
	public void ZoomOut(){
		tk2dCam.GetComponent<tk2dCamera>().ZoomFactor -= .005f;
		// ShowBaloons runs on this object once NextButton reaches x 2.51 after 2 s.
		iTween.MoveTo(NextButton,iTween.Hash("x",2.51f,"time",2f,"easetype",iTween.EaseType.linear,"oncompletetarget",this.gameObject,"oncomplete","ShowBaloons"));
	}
	void OnMouseDown()
	{
	    if(!IsDone)
		{
			OpnerPointer2.SetActive (true);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear ));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);	
			Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}
	void OnMouseUp()
	{
		if(!IsDone)
		{
			OpnerPointer2.SetActive (false);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear ));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			this.gameObject.transform.position=new Vector3(2.2285f,-3.5628f);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging)
			return;	
		Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
		transform.position = CurPosition;
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundAfterCut.GetComponent<BoxCollider>().bounds)&& WoundAfterCut.GetComponent<BoxCollider>().enabled==true)
		{
			OpnerPointer2.SetActive (false);
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone = true;
			isDragging = true;
			
			this.gameObject.transform.position=new Vector3(-1.48f,0.42f,0);
			// A zero-time rotation squares the tool up at once.
			iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.2f,"easetype",iTween.EaseType.linear,"oncomplete","onComplete","oncompletetarget",this.gameObject ));
			// Disabling the collider here keeps the hit test from matching again.
			WoundAfterCut.GetComponent<BoxCollider>().enabled=false;
			IsDone = true;
		}
	}	
	
	public void onComplete(){
		WoundAfterCut.SetActive(false);
		BoneOpening.SetActive(true);
		iTween.MoveTo(Point1,iTween.Hash("x",0.86f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(this.gameObject,iTween.Hash("x",-2.11f,"time",1f,"easetype",iTween.EaseType.linear));
		IsZoom = true;
	}
}

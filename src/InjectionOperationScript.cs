/*
 * Handles the injection step: the player drags this object onto InjectionPoint, whose enabled
 * collider is the target. A hit snaps the object into place and plays a 1 s tween on two of its
 * children. The scale tween's callback, onComplete, shows stars, plays the completion sound,
 * slides this object off to x -7 and brings Scalpel in. IsDone is never cleared after a hit, so
 * the step runs once.
 */
using UnityEngine;

public class InjectionOperationScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject Scalpel;
	public GameObject InjectionPoint;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	bool IsDone;
	bool isDragging;
	
	void Start()
	{
		// The drag test requires this collider to be enabled, so it is switched on at start.
		InjectionPoint.GetComponent<BoxCollider>().enabled=true;	
	}
	
	void  Update() 
	{		
	}
	/// <summary>
	/// A press after the injection has registered is ignored, so it cannot be undone or repeated.
	/// </summary>
	void OnMouseDown()
	{
		if (IsDone)
			return;
		StarParticles.SetActive (false);
		
		InjectionPoint.SetActive (true);
		IsDone = false;
		isDragging = false;
		iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear ));
		iTween.RotateTo(this.gameObject,iTween.Hash("z",-128.6f,"time",0.5f,"easetype",iTween.EaseType.linear));
		ScreenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);	
		// Offset keeps the grab point under the cursor while dragging.
		Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));

	}
	void OnMouseUp()
	{
		if(!IsDone)
		{
			// A release without a hit hides the marker and returns the tool to its rest pose at
			// (2, -3.92).
			InjectionPoint.SetActive (false);
			iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.7f,"y",0.7f,"time",0.5f,"easetype",iTween.EaseType.linear ));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",-101.9f,"time",0.5f,"easetype",iTween.EaseType.linear));
			this.gameObject.transform.position=new Vector3(2f,-3.92f,0);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging)
			return;	
		Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
		transform.position = CurPosition;
		// Overlap plus an enabled InjectionPoint collider counts as a hit; isDragging then makes
		// later drag events return early.
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(InjectionPoint.GetComponent<BoxCollider>().bounds)&& InjectionPoint.GetComponent<BoxCollider>().enabled==true)
		{
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			InjectionPoint.SetActive (false);
			IsDone = true;		
			isDragging = true;
			this.gameObject.transform.position=new Vector3(-0.01f,-0.04f,0);
			// Child 2 is moved to local y 0.43 and child 1 is shrunk to y 0.03 over 1 s; only the
			// scale tween calls onComplete.
			iTween.MoveTo (this.gameObject.transform.GetChild(2).gameObject ,iTween.Hash("x",0f,"y",0.43,"time",1f,"easetype",iTween.EaseType.linear ,"islocal",true));
			iTween.ScaleTo (this.gameObject.transform.GetChild(1).gameObject ,iTween.Hash("y",0.03,"time",1f,"easetype",iTween.EaseType.linear ,"oncomplete","onComplete","oncompletetarget",this.gameObject));
		}
	}
	
	
	public void onComplete ()
	{
		StarParticles.SetActive (true);
		SoundEffectHelper.Instance.ToolCompletionSound();
		iTween.MoveTo(this.gameObject,iTween.Hash("x",-7f,"time",0.7f,"easetype",iTween.EaseType.linear));
		Scalpel.SetActive (true);
		iTween.MoveTo(Scalpel,iTween.Hash("x",2.27f,"time",0.7f,"easetype",iTween.EaseType.linear));
	}
}

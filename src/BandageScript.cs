/*
 * Runs a drag-and-drop bandaging step: the player drags this object onto the current child of
 * Bandages, indexed by count. Each hit snaps the object to a start point and tweens it sideways
 * while stretching that child. After children 0 to 3, onComplete arms the next child and returns
 * the tool to rest; child 4 ends with OnComplete instead. IsDone locks press and release handling
 * while a wrap plays, and isDragging stops the rest of a drag once a hit registers.
 */
using UnityEngine;

public class BandageScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject BalloonParticles;
	public GameObject BandagePoint;
	public GameObject FinalScene;
	public GameObject Bandages;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	/// <summary>
	/// Index into Bandages' children of the target for the next hit; onComplete adds one after each
	/// hit on children 0 to 3.
	/// </summary>
	public int count;
	bool IsDone;
	bool isDragging;
	
	void Start()
	{
		Bandages.SetActive (true);
	}
	void  Update() 
	{		
		
		
	}
	void OnMouseDown()
	{
		// Star particles are hidden on every press, even while a wrap is still playing, because
		// this line sits before the IsDone check.
		StarParticles.SetActive(false);
		if(!IsDone)
		{
			IsDone = false;
			isDragging = false;
			BandagePoint.SetActive (true);
			
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",90f,"time",0.5f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);	
			// Offset is the object's position minus the cursor's world point, so adding it back in
			// OnMouseDrag keeps the grab point under the cursor instead of jumping the object's
			// centre to it.
			Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}
	void OnMouseUp()
	{
		if(!IsDone)
		{
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			// A release without a hit shrinks the tool back to 0.8 and snaps it to its rest spot;
			// after a hit, IsDone skips this so the wrap animation is not cut off.
			this.gameObject.transform.position=new Vector3(2.4f,-3.133f,0);
		}
	}
	
	void OnMouseDrag()
	{
		// isDragging is set on a hit and cleared by the next press, so the rest of this drag does
		// nothing.
		if (isDragging)
			return;	
		Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
		transform.position = CurPosition;
		// A hit needs the boxes to overlap and the target collider to be enabled; the collider is
		// disabled right below, so the same child cannot fire twice.
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds)&& Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled==true)
		{	
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone = true;
			isDragging = true;
			Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=false;
			if(count==0)
			{
				// For children 0 to 3, BandagePoint is moved to where the next child sits and
				// hidden until the next press shows it again.
				BandagePoint.transform.position =new Vector3(-1.9f,0.317f,0);
				BandagePoint.SetActive(false);
				this.gameObject.transform.position =new Vector3(-1.609f,1.167f,0);
				// The tween's callback, onComplete on this object, fires after the 2 s move and
				// advances count.
				iTween.MoveTo(this.gameObject,iTween.Hash("x",2.12f,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
				iTween.ScaleTo (Bandages.transform.GetChild(count).gameObject ,iTween.Hash("y",1.11f,"time",2f,"easetype",iTween.EaseType.linear ));		
			}
			
			if(count==1)
			{
				BandagePoint.transform.position =new Vector3(-1.9f,-0.483f,0);
				BandagePoint.SetActive(false);
				this.gameObject.transform.position =new Vector3(-1.56f,0.317f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",2.12f,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
				iTween.ScaleTo (Bandages.transform.GetChild(count).gameObject ,iTween.Hash("y",1.09f,"time",2f,"easetype",iTween.EaseType.linear ));		
			}
			
			if(count==2)
			{
				BandagePoint.transform.position =new Vector3(-1.9f,-1.293f,0);
				BandagePoint.SetActive(false);
				this.gameObject.transform.position =new Vector3(-1.56f,-0.483f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",2f,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
				iTween.ScaleTo (Bandages.transform.GetChild(count).gameObject ,iTween.Hash("y",1.03f,"time",2f,"easetype",iTween.EaseType.linear ));		
			}
			
			if(count==3)
			{
				BandagePoint.transform.position =new Vector3(-1.9f,-2.123f,0);
				BandagePoint.SetActive(false);
				this.gameObject.transform.position =new Vector3(-1.53f,-1.293f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",1.45f,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
				iTween.ScaleTo (Bandages.transform.GetChild(count).gameObject ,iTween.Hash("y",0.99f,"time",2f,"easetype",iTween.EaseType.linear ));		
			}
			
			// The last child has no oncomplete callback; OnComplete is invoked on a timer after
			// the same 2 s instead, which ends the sequence rather than advancing it.
			if(count==4)
			{
				BandagePoint.SetActive(false);
				this.gameObject.transform.position =new Vector3(-1.9f,-2.123f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",1.28f,"time",2f,"easetype",iTween.EaseType.linear,"islocal",true));
				iTween.ScaleTo (Bandages.transform.GetChild(count).gameObject ,iTween.Hash("y",0.93f,"time",2f,"easetype",iTween.EaseType.linear ));		
				Invoke("OnComplete",2f);
			}
		}
	}
	
	/// <summary>
	/// Runs after hits on children 0 to 3 and requires Bandages to have a child at count plus one;
	/// clearing IsDone lets the next press start another wrap.
	/// </summary>
	public void onComplete ()
	{
		this.gameObject.GetComponent<AudioSource>().enabled=false;
		IsDone = false;
		count=count+1;
		Bandages.transform.GetChild(count).gameObject.SetActive(true);
		Bandages.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=true;

		iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear ));
		iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		this.gameObject.transform.position=new Vector3(2.4f,-3.133f,0);
	}
	/// <summary>
	/// Ends the bandaging: the tool hides itself so it gets no further mouse events, and FinalScene
	/// and the balloons appear.
	/// </summary>
	public void OnComplete()
	{
		this.gameObject.GetComponent<AudioSource> ().enabled=false;
		StarParticles.SetActive (true);
		SoundEffectHelper.Instance.ToolCompletionSound();
		this.gameObject.SetActive(false);
		this.FinalScene.SetActive(true);
		BalloonParticles.SetActive(true);
	}
}

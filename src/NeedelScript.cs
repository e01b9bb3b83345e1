/*
 * Runs the stitching step: the player drags this object onto the current child of WoundS, indexed
 * by count, six times in turn. Each hit disables that child's collider, places the object at a
 * preset start and tweens it along x for 1 s. For children 0 to 4, the callback onComplete hides
 * the current child, shows and arms the next one and resets the tool. Child 5 calls onCompleteLast
 * instead, which ends the step and slides Bandage in. IsDone blocks press and release handling
 * while a stitch plays.
 */
using UnityEngine;

public class NeedelScript : MonoBehaviour {
	public GameObject StarParticles;
	public GameObject Bandage;
	public GameObject NeedelPoint;
	public GameObject WoundS;
	public GameObject CloseWound;
	private Vector3 ScreenPoint;
	private Vector3 Offset;
	/// <summary>
	/// Index into WoundS' children of the next target; each callback adds one.
	/// </summary>
	public int count;
	bool IsDone;
	bool isDragging;
	
	void Start()
	{
		
	}
	
	void  Update() 
	{		
		
	}
	void OnMouseDown()
	{
		StarParticles.SetActive(false);
		if(!IsDone)
		{
			// While no stitch is playing, a press shows the NeedelPoint marker, hides CloseWound
			// and shows WoundS.
			NeedelPoint.SetActive (true);
			CloseWound.SetActive(false);
			WoundS.SetActive(true);
			IsDone = false;
			isDragging = false;
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",1f,"y",1f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",90f,"time",0.5f,"easetype",iTween.EaseType.linear));
			ScreenPoint = Camera.main.WorldToScreenPoint(this.gameObject.transform.position);	
			// Offset keeps the grab point under the cursor while dragging.
			Offset = this.gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
		}
	}
	void OnMouseUp()
	{
		if(!IsDone)
		{
			// A release without a hit hides the marker and snaps the tool back to its rest pose at
			// (2.03, -3.53), tilted 30 degrees.
			NeedelPoint.SetActive (false);
			iTween.ScaleTo(this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear));
			iTween.RotateTo(this.gameObject,iTween.Hash("z",30f,"time",0.5f,"easetype",iTween.EaseType.linear));
			this.gameObject.transform.position=new Vector3(2.03f,-3.53f,0);
		}
	}
	
	void OnMouseDrag()
	{
		if (isDragging)
			return;	
		Vector3 CurScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
		Vector3 CurPosition = Camera.main.ScreenToWorldPoint(CurScreenPoint) + Offset;
		transform.position = CurPosition;
		// The target child's collider must be enabled as well as overlapping; it is disabled right
		// after, so each child yields one hit.
		if(this.gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().bounds)&& WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled==true)
		{
			this.gameObject.GetComponent<AudioSource>().enabled=true;
			IsDone = true;
			isDragging = true;
			WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=false;
			if(count==0)
			{
				
				// For children 0 to 4, NeedelPoint is moved to the next stitch's spot and hidden
				// until the next press shows it again.
				NeedelPoint.transform.position =new Vector3(0.05f,0.7f,0);
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.09f,1.09f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",0.76f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
			}
			
			if(count==1)
			{
				NeedelPoint.transform.position =new Vector3(0.04f,0.16f,0);
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.15f,0.61f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",0.86f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
			}
			
			if(count==2)
			{
				NeedelPoint.transform.position =new Vector3(0.1f,-0.38f,0);
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.26f,0.0699f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",0.9599f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
			}
			
			if(count==3)
			{
				NeedelPoint.transform.position =new Vector3(0.13f,-0.88f,0);
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.29f,-0.4299f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",0.98f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
			}
			
			if(count==4)
			{
				NeedelPoint.transform.position =new Vector3(0.19f,-1.38f,0);
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.31f,-0.98f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",0.99f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onComplete","oncompletetarget",this.gameObject));
			}
			
			// The sixth hit routes its callback to onCompleteLast rather than onComplete.
			if(count==5)
			{
				NeedelPoint.SetActive (false);
				this.gameObject.transform.position =new Vector3(1.31f,-1.5f,0);
				iTween.MoveTo(this.gameObject,iTween.Hash("x",1.05f,"time",1f,"easetype",iTween.EaseType.linear,"islocal",true,"oncomplete","onCompleteLast","oncompletetarget",this.gameObject));
			}
		}
	}
	
	/// <summary>
	/// Resets the tool to its rest spot and clears IsDone so the next press can start the next
	/// stitch; WoundS must have a child at count plus one.
	/// </summary>
	public void onComplete ()
	{
		this.gameObject.GetComponent<AudioSource>().enabled = false;
		WoundS.transform.GetChild(count).gameObject.SetActive(false);
		count=count+1;
		WoundS.transform.GetChild(count).gameObject.SetActive(true);
		WoundS.transform.GetChild(count).gameObject.GetComponent<BoxCollider>().enabled=true;
		
		iTween.ScaleTo (this.gameObject,iTween.Hash("x",0.8f,"y",0.8f,"time",0.5f,"easetype",iTween.EaseType.linear ));	
		iTween.RotateTo(this.gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));	
		this.gameObject.transform.position=new Vector3(2.03f,-3.53f,0);
		IsDone = false;
	}
	
	/// <summary>
	/// This also raises count and shows the next child, so after the hit on child 5, WoundS must
	/// hold a seventh child at index 6. Hiding this object then ends its input.
	/// </summary>
	public void onCompleteLast()
	{
		this.gameObject.GetComponent<AudioSource>().enabled = false;
		WoundS.transform.GetChild(count).gameObject.SetActive(false);
		count=count+1;
		WoundS.transform.GetChild(count).gameObject.SetActive(true);
		StarParticles.SetActive (true);
		SoundEffectHelper.Instance.ToolCompletionSound();
		this.gameObject.SetActive(false);
		Bandage.SetActive (true);
		iTween.MoveTo(Bandage,iTween.Hash("x",2.4f,"time",0.7f,"easetype",iTween.EaseType.linear));
	}
}

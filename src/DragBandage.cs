/*
 * Drag-and-drop bandage tool. Pressing swaps its mesh for a picked-up version, and dragging makes
 * it follow the cursor. Touching the wound's collider snaps it onto BandageApply and plays the
 * apply tween, then shows particles and the next button. isDrag blocks the mouse handlers once the
 * drop has happened.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class DragBandage : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;	
	
	public GameObject BandageAfterPick;
	
	public GameObject WoundPart;
	public GameObject BandageApply;
	public GameObject NextButton;
	public GameObject ToolParticle;
	public GameObject BaloonParticle;
	
	private bool isDrag;
	
	void OnMouseDown()
	{
		if( !isDrag)
		{
			ToolParticle.SetActive( false );
			BaloonParticle.SetActive( false );
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position); 
			// Keeps the gap between the object and the cursor, so the drag does not jump the
			// object's centre onto the pointer.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			
			Pointer.transform.position = WoundPart.transform.position;
			
			
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			
			BandageAfterPick.SetActive (true);
			
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}
	void OnMouseUp()
	{
		if( !isDrag)
		{
			// Released before reaching the wound, the tool returns to its tray position (0,
			// -4.0211) and gets its idle mesh and animation back.
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.0211f,"time",0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			
			BandageAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true; 
			Pointer.SetActive (false);
		}
		
	}

	public void ApplyBandage()
	{
		// isScene picks the timing: true gives a 3 second slide with BandageApply scaled to y 1,
		// and false gives a 3.5 second slide scaled to y 0.9.
		if(GameManager.Instance.isScene)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y - 5f ,"time",3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			iTween.ScaleTo(BandageApply,iTween.Hash("y",1f,"time",3f,"easetype",iTween.EaseType.linear));
		}
		else if(
			!GameManager.Instance.isScene)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y - 5f ,"time",3.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			iTween.ScaleTo(BandageApply,iTween.Hash("y",0.9f,"time",3f,"easetype",iTween.EaseType.linear));
		}

	}
	
	void OnMouseDrag()
	{
		if( isDrag )
			return;
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0); 
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundPart.GetComponent<BoxCollider>().bounds))
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",BandageApply.transform.position.x,"y",BandageApply.transform.position.y,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","ApplyBandage"));
			Pointer.SetActive(false);
			// Set at once, so later drag, press and release events are ignored while the snap
			// tween runs.
			isDrag = true;
		}
	}
	
	void onComplete()
	{
		if( !GameManager.Instance.isMute)
		{
			SoundEffectHelper.Instance.StageCompletionSound();
		}
		BaloonParticle.SetActive( true );
		ToolParticle.SetActive( true );
		iTween.MoveTo(NextButton,iTween.Hash("x",2.47f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-8f,"time",0.3f));
		// Removing this component stops all of its mouse handlers, so the finished bandage can no
		// longer be dragged.
		Destroy(gameObject.GetComponent<DragBandage>());
	}
}

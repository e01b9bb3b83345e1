/*
 * Drag-and-drop clamp tool that follows the cursor until its collider meets BoneToEXtract. It then
 * slides to a fixed spot, opens the clamps, moves the two bone pieces apart and sends the tongs
 * in. Press and release swap between the idle mesh and ClampAfterPick, and isDrag blocks every
 * handler after the drop.
 */
using UnityEngine;

[RequireComponent (typeof(BoxCollider))]
public class DragClamp : MonoBehaviour {
	
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject Pointer;
	
	public GameObject ClampAfterPick;
	public GameObject BoneToEXtract;
	public GameObject UpperBone;
	public GameObject LowerBone;
	
	public GameObject UpperClamp;
	public GameObject LowerClamp;
	
	public GameObject Tongs;
	
	public GameObject Toolparticle;

	bool isDrag;

		
	void OnMouseDown()
	{
		if( !isDrag)
		{
			Toolparticle.SetActive( false );
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position); 
			// Stores the object-to-cursor gap, so dragging keeps the grab point under the pointer.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f));
			
			Pointer.transform.position = BoneToEXtract.transform.position;
			
			
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			
			ClampAfterPick.SetActive (true);
			
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}
	void OnMouseUp()
	{
		if( !isDrag)
		{
			// Dropped short of the bone, the clamp goes back to (0, -4.0211) and gets its idle
			// mesh and animation back.
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.0211f,"time",0.3f));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			
			ClampAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true; 
			Pointer.SetActive (false);
		}
		
	}

	public void OpenBones()
	{
		iTween.RotateTo(UpperClamp ,iTween.Hash("z",0f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(LowerClamp ,iTween.Hash("z",355f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(UpperBone ,iTween.Hash("y",-0.6f,"time",1f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(LowerBone ,iTween.Hash("y",-1.197302f,"time",1f,"easetype",iTween.EaseType.linear));
		// Runs right after the tweens above are started. The tongs' 0.3 second move therefore
		// begins alongside the 1 second clamp and bone moves, not after them.
		onComplete();
	}
	
	
	void OnMouseDrag()
	{
		if( isDrag )
			return;
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0); 
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(BoneToEXtract.GetComponent<BoxCollider>().bounds))
		{
			// iTween calls OpenBones once the clamp reaches (-0.682143, -1.024047).
			iTween.MoveTo(gameObject,iTween.Hash("x",-0.682143f,"y",-1.024047f,"time",1f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenBones"));
			Pointer.SetActive(false);
			isDrag = true;
		}
	}

	void onComplete()
	{
			iTween.MoveTo(Tongs ,iTween.Hash("y",-4f,"time",0.3f));
	}
}

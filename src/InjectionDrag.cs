/*
 * Lets the player drag this object onto InjectionDot, which is shown only while the mouse is held.
 * Touching it locks the object in place and plays a one-second animation on two of its children.
 * When that animation ends, the callback hides the object and shows the next button and balloon
 * particles.
 */
using UnityEngine;

public class InjectionDrag : MonoBehaviour
{

		public GameObject StarParticles;
		public GameObject BalloonParticles;
		public GameObject NextButton;
		public GameObject InjectionDot;
		private Vector3 ScreenPoint;
		private Vector3 Offset;
		private bool IsDone;
	private bool isDragging;



		// Use this for initialization
		void Start ()
		{
				
		}


		// Update is called once per frame
		void Update ()
		{



		}
		void OnMouseDown ()
		{
				StarParticles.SetActive (false);
				// Pressing enlarges the object to 0.8 and tilts it to -128.6 degrees; a release
				// before success restores 0.7, -101.9 degrees and position (0, -3.92).
				iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				iTween.RotateTo (gameObject, iTween.Hash ("z",-128.6f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				InjectionDot.SetActive (true);

				ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
		}

		void OnMouseUp ()
		{
				// Hides the target on every release; IsDone only blocks the reset below.
				InjectionDot.SetActive (false);
				if (!IsDone) {
						iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						iTween.RotateTo (gameObject, iTween.Hash ("z", -101.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						gameObject.transform.position = new Vector3 (0f, -3.92f, 0f);
				}
		}

		void OnMouseDrag ()
		{
				if(isDragging)
					return;

				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
				
				transform.position = curPosition;
		
			// This check has no enabled test, only the bounds overlap. Success moves child 2 to
			// local (0, 0.43) and squeezes child 1's y scale to 0.03, both over one second.
			// isDragging is never cleared, so success happens once.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (InjectionDot.GetComponent<BoxCollider> ().bounds)) {
					
					gameObject.GetComponent<AudioSource>().enabled = true;
					IsDone = true;
				isDragging = true;
				gameObject.transform.position = new Vector3 (-0.95f, -3.14f, 0f);
					
						iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (gameObject.transform.GetChild (2).gameObject, iTween.Hash ("x", 0f, "y", 0.43, "time", 1f, "easetype", iTween.EaseType.linear, "islocal", true));
						iTween.ScaleTo (gameObject.transform.GetChild (1).gameObject, iTween.Hash ("y", 0.03, "time", 1f, "easetype", iTween.EaseType.linear, "oncomplete", "onComplete", "oncompletetarget", gameObject));
				}
		}
		/// <summary>
		/// Called by iTween when child 1's scale tween ends; deactivating the object ends all
		/// further input to it.
		/// </summary>
		public void onComplete ()
		{
				
				gameObject.GetComponent<AudioSource>().enabled = false;
				StarParticles.SetActive (true);
				SoundEffectHelper.Instance.ToolCompletionSound ();
			
				InjectionDot.SetActive (false);
				gameObject.SetActive (false);
				NextButton.SetActive (true);
				BalloonParticles.SetActive (true);
		}
}

/*
 * Runs a four-step drag task in which the tool must touch the dirt objects d5, d6, d7 and d8 in
 * that order. A hit locks the tool at a fixed spot, plays its sound and shrinks that dirt to zero
 * over three seconds. The iTween callback for that dirt then removes it, enables the next dirt's
 * collider, moves DirtPointer on and returns the tool home. After d8 the tool is hidden and
 * OldBonePlucker slides in.
 */
using UnityEngine;

public class CleanerScript : MonoBehaviour
{

		public GameObject StarParticles;
		public GameObject DirtPointer;
		public GameObject OldBonePlucker;
		public GameObject Pbar;

		public GameObject d5;
		public GameObject d6;
		public GameObject d7;
		public GameObject d8;
		private Vector3 ScreenPoint;
		private Vector3 Offset;
		private bool IsDone;
		/// <summary>
		/// Both this flag and IsDone are set on a hit and cleared only by the shrink callbacks, so
		/// dragging and the press and release handling are off while a dirt shrinks.
		/// </summary>
		private bool isDragging;


		// Use this for initialization
		void Start ()
		{
			// Only d5 is enabled at start; each later dirt counts only after the previous callback
			// enables its collider.
			d5.GetComponent<BoxCollider> ().enabled = true;
			
			// Starts Pbar's first child with a y scale of 0.
			Pbar.transform.GetChild(0).transform.localScale = new Vector3(1, 0, 1);
		}


		// Update is called once per frame
		void Update ()
		{



		}
		void OnMouseDown ()
		{
				StarParticles.SetActive (false);
				// Shows the pointer, enlarges the tool to full size and records the pointer offset
				// so dragging keeps the grab point under the pointer.
				if (!IsDone) {
						DirtPointer.SetActive (true);
			                
						iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
						Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));

				}




		}

		void OnMouseUp ()
		{
				// A release before any hit shrinks the tool back to 0.9 and returns it home at
				// (2.22, -7.87); during a shrink IsDone skips this, so the tool stays parked on
				// the dirt.
				if (!IsDone) {
						DirtPointer.SetActive (false);
						iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
						gameObject.transform.position = new Vector3 (2.22f, -7.87f, 0f);
				}
		}

		void OnMouseDrag ()
		{
				if(isDragging)
					return;

				Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
				Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
				
				transform.position = curPosition;
				
				
				// Each block tests one dirt and parks the tool at its own fixed spot; the callback
				// named in its tween advances the chain.
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (d5.GetComponent<BoxCollider> ().bounds) && d5.GetComponent<BoxCollider> ().enabled == true) {

						gameObject.GetComponent<AudioSource>().enabled = true;
						IsDone = true;
					isDragging = true;
						gameObject.transform.position = new Vector3 (4.53f, -2.51f, 0f);
					DirtPointer.SetActive (false);

			
						// Shrinks d5 to nothing over 3 seconds, then iTween calls onComplete on
						// this object.
						iTween.ScaleTo (d5, iTween.Hash ("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete", "oncompletetarget", gameObject));
				}
			
				
				

				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (d6.GetComponent<BoxCollider> ().bounds) && d6.GetComponent<BoxCollider> ().enabled == true) {
						
						gameObject.GetComponent<AudioSource>().enabled = true;
						IsDone = true;
					isDragging = true;
						gameObject.transform.position = new Vector3 (4.13f, -4.99f, 0f);
					DirtPointer.SetActive (false);
			
			
						// Same as the d5 step, but iTween calls onComplete1 afterward.
						iTween.ScaleTo (d6, iTween.Hash ("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete1", "oncompletetarget", gameObject));
				}
			
			
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (d7.GetComponent<BoxCollider> ().bounds) && d7.GetComponent<BoxCollider> ().enabled == true) {
						
						gameObject.GetComponent<AudioSource>().enabled = true;
						IsDone = true;

					isDragging = true;
						gameObject.transform.position = new Vector3 (4.53f, -7.75f, 0f);
					DirtPointer.SetActive (false);
			
			
						iTween.ScaleTo (d7, iTween.Hash ("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete2", "oncompletetarget", gameObject));
						
				}
			
			
				if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (d8.GetComponent<BoxCollider> ().bounds) && d8.GetComponent<BoxCollider> ().enabled == true) {
						
						gameObject.GetComponent<AudioSource>().enabled = true;
						IsDone = true;
					isDragging = true;
						gameObject.transform.position = new Vector3 (2.27f, -6.96f, 0f);
					DirtPointer.SetActive (false);

						iTween.ScaleTo (d8, iTween.Hash ("x", 0f, "y", 0f, "time", 3f, "easetype", iTween.EaseType.linear, "oncomplete", "onCompleteLast", "oncompletetarget", gameObject));
						
				}
				
				
		}
		/// <summary>
		/// Finishes the d5 step: unlocks the tool, removes d5, enables d6 and moves DirtPointer to
		/// (1.26, -0.27) so it marks d6 when next shown.
		/// </summary>
		public void onComplete ()
		{

				gameObject.GetComponent<AudioSource>().enabled = false;
				IsDone = false;
			isDragging = false;
				DirtPointer.transform.position = new Vector3 (1.26f, -0.27f, 0f);
				d5.GetComponent<BoxCollider> ().enabled = false;
				d5.SetActive (false);
				d6.GetComponent<BoxCollider> ().enabled = true;
				iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gameObject.transform.position = new Vector3 (2.22f, -7.87f, 0f);
		}

		public void onComplete1 ()
		{
				
				gameObject.GetComponent<AudioSource>().enabled = false;
				IsDone = false;
				isDragging = false;
			DirtPointer.transform.position = new Vector3 (1.6956f, -3.1645f, 0f);
			d6.GetComponent<BoxCollider> ().enabled = false;
			d6.SetActive (false);
				d7.GetComponent<BoxCollider> ().enabled = true;
				iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gameObject.transform.position = new Vector3 (2.22f, -7.87f, 0f);
		}

		/// <summary>
		/// Same as onComplete for d7, enabling d8 and moving DirtPointer to (-0.6377, -2.4258).
		/// </summary>
		public void onComplete2 ()
		{

				gameObject.GetComponent<AudioSource>().enabled = false;
				DirtPointer.transform.position = new Vector3 (-0.6377f, -2.4258f, 0f);
				d7.GetComponent<BoxCollider> ().enabled = false;
				d7.SetActive (false);
				d8.GetComponent<BoxCollider> ().enabled = true;
				iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.9f, "y", 0.9f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				gameObject.transform.position = new Vector3 (2.22f, -7.87f, 0f);
				IsDone = false;
			isDragging = false;
			
		}

		/// <summary>
		/// Last callback: hides the tool, shows stars, plays the completion sound and removes d8.
		/// The flags stay set, but the inactive tool no longer receives input.
		/// </summary>
		public void onCompleteLast ()
		{
				gameObject.GetComponent<AudioSource>().enabled = false;
				
				
				gameObject.SetActive (false);
				StarParticles.SetActive (true);
				SoundEffectHelper.Instance.ToolCompletionSound ();
				gameObject.SetActive (false);
				
				d8.GetComponent<BoxCollider> ().enabled = false;
				d8.SetActive (false);
				this.OldBonePlucker.SetActive (true);
				// Activates OldBonePlucker and slides it to x 0.18 over 0.7 seconds.
				iTween.MoveTo (this.OldBonePlucker, iTween.Hash ("x", 0.18f, "time", 0.7f, "easetype", iTween.EaseType.linear));
		}
}

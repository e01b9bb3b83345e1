/*
 * Drives a tool that carries three bone pieces, one at a time, from a tray to matching points,
 * then swings a final piece into place. Each drag frame moves the tool under the pointer and tests
 * its box collider against a chain of targets. A target counts only while its own collider is
 * enabled, and each hit disables it and enables the next, so the steps run NewBone1, BonePoint1,
 * NewBone2, BonePoint2, NewBone3, BonePoint3, BoneAngel. An iTween completion callback into
 * onComplete ends the scene.
 */
using UnityEngine;

public class BonePlucker : MonoBehaviour
{

		public GameObject StarParticles;
		public GameObject BoneHint;
		public GameObject BoneAngel;
		public GameObject BonePoint1;
		public GameObject BonePoint2;
		public GameObject BonePoint3;
		public GameObject BonePoint4;
		public GameObject Tray;
		public GameObject Bone1;
		public GameObject Bone2;
		public GameObject Bone3;
		public GameObject NewBone1;
		public GameObject NewBone2;
		public GameObject NewBone3;
		public GameObject NextButton;
		public GameObject Baloons;
		private Vector3 ScreenPoint;
		private Vector3 Offset;
		/// <summary>
		/// Set only by the BoneAngel step; once true, OnMouseUp no longer sends the tool home.
		/// </summary>
		public bool IsDone;
		int count;
		/// <summary>
		/// Set after each drop so the rest of that drag is ignored; only OnMouseDown clears it, so
		/// the player must press again to carry the next piece.
		/// </summary>
		private bool isDragging;
		// Use this for initialization
		void Start ()
		{
				// Opens the chain by enabling NewBone1's collider, making it the first target
				// OnMouseDrag can match; later steps enable NewBone2 and NewBone3 the same way.
				Tray.SetActive (true);
			NewBone1.GetComponent<BoxCollider>().enabled = true;
			NewBone1.transform.GetChild(0).gameObject.SetActive(true);
		}
	
		// Update is called once per frame
		void Update ()
		{
	
		}
		void OnMouseDown ()
		{
				StarParticles.SetActive (false);

				BoneHint.SetActive (true);
				isDragging = false;
				// While held, the tray slides in to x -1.74 and the tool grows to full size at -10
				// degrees; release and each drop undo this to x -6, scale 0.8 and 0 degrees.
				iTween.MoveTo (Tray, iTween.Hash ("x", -1.74f, "time", 0.7f, "easetype", iTween.EaseType.linear));
				
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			iTween.RotateTo (gameObject, iTween.Hash ("z", -10f, "time", 0.5f, "easetype", iTween.EaseType.linear));
			isDragging = false;
			iTween.ScaleTo (gameObject.transform.GetChild (0).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 0.5f, "easetype", iTween.EaseType.linear));
				ScreenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
				// Offset is the gap between the tool and the pointer's world point, so dragging
				// keeps the grab point under the pointer. Example: tool at (0.18, -4.13) and
				// pointer at (0.5, -4.0) give an offset of (-0.32, -0.13).
				Offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0f));
		}

		void OnMouseUp ()
				{
				
						// Before the chain ends, letting go returns the tool home even mid-carry;
						// the carried piece stays shown and its drop point stays enabled, so the
						// player can press again and continue.
						if (!IsDone) {
							iTween.MoveTo (Tray, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
								iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
								iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
								gameObject.transform.position = new Vector3 (0.18f, -4.13f);
					}
				}

		void OnMouseDrag ()
		{
			// After a drop, the remaining drag frames do nothing, so the snapped-back tool is not
			// pulled to the pointer again.
			if(isDragging)
				return;

			Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0f);
			Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + Offset;
			
			transform.position = curPosition;



			// Pickup step: turns on the tool's sound, swaps the clamp child (0) for the
			// carried-piece child (1), removes the tray piece and enables BonePoint1. Disabling
			// NewBone1's collider stops this step from firing twice.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (NewBone1.GetComponent<BoxCollider> ().bounds) && NewBone1.GetComponent<BoxCollider> ().enabled == true) {
					gameObject.GetComponent<AudioSource>().enabled = true;
					gameObject.transform.GetChild (0).gameObject.SetActive (false); //hide clamp
					gameObject.transform.GetChild (1).gameObject.SetActive (true); //frag1
					
					NewBone1.GetComponent<BoxCollider> ().enabled = false;
					NewBone1.SetActive (false);
					BonePoint1.SetActive (true);
					BonePoint1.GetComponent<BoxCollider> ().enabled = true;
			}
			// Drop step: places Bone1, restores the empty clamp, sends tool and tray home, and
			// enables NewBone2 as the next pickup.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BonePoint1.GetComponent<BoxCollider> ().bounds) && BonePoint1.GetComponent<BoxCollider> ().enabled == true) {

					gameObject.GetComponent<AudioSource>().enabled = false;

					isDragging = true;
					
					Bone1.SetActive (true);
					BonePoint1.SetActive (false);
				gameObject.transform.GetChild (0).gameObject.SetActive (true); //show clamp
				gameObject.transform.GetChild (1).gameObject.SetActive (false); //hide bone1
				
					iTween.MoveTo (Tray, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					gameObject.transform.position = new Vector3 (0.18f, -4.13f);
				BonePoint1.GetComponent<BoxCollider> ().enabled = false;
					BonePoint1.SetActive (false);
			
				NewBone2.GetComponent<BoxCollider> ().enabled = true;
				NewBone2.transform.GetChild(0).gameObject.SetActive(true);
			}



			// Same pickup pattern for the second piece, carried as child 2.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (NewBone2.GetComponent<BoxCollider> ().bounds) && NewBone2.GetComponent<BoxCollider> ().enabled == true) {
					gameObject.GetComponent<AudioSource>().enabled = true;
				gameObject.transform.GetChild (0).gameObject.SetActive (false); //hide clamp
				gameObject.transform.GetChild (2).gameObject.SetActive (true); //frag 2
			
					NewBone2.GetComponent<BoxCollider> ().enabled = false;
					NewBone2.SetActive (false);
					BonePoint2.SetActive (true);
					BonePoint2.GetComponent<BoxCollider> ().enabled = true;
			}
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BonePoint2.GetComponent<BoxCollider> ().bounds) && BonePoint2.GetComponent<BoxCollider> ().enabled == true) {
					Bone2.SetActive (true);
					isDragging = true;
					gameObject.GetComponent<AudioSource>().enabled = false;
				gameObject.transform.GetChild (0).gameObject.SetActive (true); //show clamp
				gameObject.transform.GetChild (2).gameObject.SetActive (false); //hide bone2
					BonePoint2.GetComponent<BoxCollider> ().enabled = false;
					BonePoint2.SetActive (false);
					iTween.MoveTo (Tray, iTween.Hash ("x", -6f, "time", 0.7f, "easetype", iTween.EaseType.linear));
					iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					gameObject.transform.position = new Vector3 (0.18f, -4.13f);
			
				NewBone3.GetComponent<BoxCollider> ().enabled = true;
				NewBone3.transform.GetChild(0).gameObject.SetActive(true);
			}

			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (NewBone3.GetComponent<BoxCollider> ().bounds) && NewBone3.GetComponent<BoxCollider> ().enabled == true) {
					gameObject.GetComponent<AudioSource>().enabled = true;
				gameObject.transform.GetChild (0).gameObject.SetActive (false); //hide clamp
				gameObject.transform.GetChild (3).gameObject.SetActive (true); //frag3
			
				NewBone3.GetComponent<BoxCollider> ().enabled = false;
					NewBone3.SetActive (false);
					BonePoint3.SetActive (true);
					BonePoint3.GetComponent<BoxCollider> ().enabled = true;
					// Hides the whole tray, since no pieces remain on it.
					Tray.SetActive (false);
			}
			// The third drop shows child 4 and BonePoint4 instead of restoring the clamp, leaves
			// the scale and the tray alone, and enables BoneAngel as the last target.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BonePoint3.GetComponent<BoxCollider> ().bounds) && BonePoint3.GetComponent<BoxCollider> ().enabled == true) {
					gameObject.GetComponent<AudioSource>().enabled = false;
					isDragging = true;
					BonePoint4.SetActive (true);
				gameObject.transform.GetChild (4).gameObject.SetActive (true); //clamp holding fractured bone
				gameObject.transform.GetChild (3).gameObject.SetActive (false); //frag open
					Bone3.SetActive (true);
					BonePoint3.GetComponent<BoxCollider> ().enabled = false;
					BonePoint3.SetActive (false);
					iTween.RotateTo (gameObject, iTween.Hash ("z", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
					gameObject.transform.position = new Vector3 (0.18f, -4.13f);
					BoneAngel.GetComponent<BoxCollider> ().enabled = true;
			}
			// Final step: the tool jumps to (-1.37, 0.83) and slides to x -1.87 while BoneAngel
			// rotates to 17 degrees over one second, then iTween calls onComplete on this object.
			if (gameObject.GetComponent<BoxCollider> ().bounds.Intersects (BoneAngel.GetComponent<BoxCollider> ().bounds) && BoneAngel.GetComponent<BoxCollider> ().enabled == true) {
				
					BoneAngel.GetComponent<AudioSource>().enabled = true;
					BoneAngel.GetComponent<BoxCollider> ().enabled = false;
					BonePoint4.SetActive (false);
					IsDone = true;
					isDragging = true;
					gameObject.transform.position = new Vector3 (-1.37f, 0.83f);
					iTween.ScaleTo (gameObject, iTween.Hash ("x", 0.8f, "y", 0.8f, "time", 0f, "easetype", iTween.EaseType.linear));
						iTween.MoveTo (gameObject, iTween.Hash ("x", -1.87f, "time", 1f, "easetype", iTween.EaseType.linear));
					iTween.RotateTo (BoneAngel, iTween.Hash ("z", 17f, "time", 1f, "easetype", iTween.EaseType.linear,"oncomplete", "onComplete", "oncompletetarget", gameObject));
			}

		}



		/// <summary>
		/// Shows balloons and stars, slides NextButton to x 2.64, plays the completion sound and
		/// deactivates the tool, so it gets no further mouse events.
		/// </summary>
		public void onComplete ()
		{
			Baloons.SetActive(true);
			iTween.MoveTo(NextButton,iTween.Hash("x",2.64f,"time",0.5f,"easetype",iTween.EaseType.linear));
				
				BoneAngel.GetComponent<AudioSource>().enabled = false;
				StarParticles.SetActive (true);
				SoundEffectHelper.Instance.ToolCompletionSound ();
				gameObject.SetActive (false);
		}

		

}

/*
 * Drives a tongs tool that the player drags onto a bone to pull it out, with press, release and
 * drag handled as for the other drag tools and the pointer placed on the bone. On the first
 * overlap the bone is swapped for a tongs-with-bone model, and the tongs wobble and park while the
 * tray slides in over two seconds. The tray's arrival calls GoBackToPosition, and that slide's end
 * calls onComplete, which brings in the fusion bone and removes this component.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragTongs : MonoBehaviour
{

	private Vector3 screenPoint;
	private Vector3 offset;

    public GameObject Pointer;
    public GameObject TongsAfterPick;
    public GameObject TongsWithBone;
    public GameObject BoneToExtract;
    public GameObject Tray;
    public GameObject UpperClamp;
    public GameObject LowerClamp;
    public GameObject UpperBone;
    public GameObject LowerBone;
    public GameObject Clamp;
    public GameObject FusionBone;
    public GameObject Toolparticle;
	bool isDrag;

	void OnMouseDown()
	{
		if (!isDrag) {
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.transform.position = BoneToExtract.transform.position;
			GetComponent<MeshRenderer>().enabled = false;
            TongsAfterPick.SetActive(true);
            GetComponent<Animator>().enabled = false;
            Pointer.SetActive(true);
		}
	}
    void OnMouseUp()
    {
        if (!isDrag)
        {

            iTween.MoveTo(gameObject, iTween.Hash("x", 0.00f, "y", -4.0211f, "time", 0.3f));
            GetComponent<MeshRenderer>().enabled = true;
            TongsAfterPick.SetActive(false);
            GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    public void GoBackToPosition()
    {
        // Slides the tongs to x -8 over 0.3 seconds, then iTween calls onComplete by name on this
        // object.
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f, "time", 0.3f, "easetype", iTween.EaseType.linear,
                                                                "oncompletetarget", gameObject, "oncomplete", "onComplete"));
    }
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		// Only the two box bounds are compared, so touching the bone's box on any drag frame is
		// enough to grab it.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(BoneToExtract.GetComponent<BoxCollider>().bounds))
        {
            BoneToExtract.SetActive(false);
            TongsAfterPick.SetActive(false);
            TongsWithBone.SetActive(true);
            if (!GameManager.Instance.isMute)
            {
                SoundEffectHelper.Instance.ToolPickerSound();
            }
            // The ping-pong loop keeps the tongs rocking around z; nothing in this class stops it.
            iTween.RotateTo(gameObject, iTween.Hash("z", 5, "time", .5f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
            iTween.MoveTo(gameObject, iTween.Hash("x", 0.9231087f,"y", -0.5121162f, "time", .2f, "easetype", iTween.EaseType.linear));

            // The tray tween, not the tongs tween, carries the callback, so the tongs leave only
            // once the two-second tray slide ends.
            iTween.MoveTo(Tray, iTween.Hash("x", 0.00f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear,
                                                                            "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));

            Pointer.SetActive(false);
            // Latching here also keeps OnMouseUp from sending the tongs back to the resting spot.
            isDrag = true;
                            

        }
    }
    void onComplete() {

        if (!GameManager.Instance.isMute)
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        Toolparticle.SetActive(true);
        iTween.MoveTo(FusionBone, iTween.Hash("y", -4f, "time",0.3f));
        Destroy(gameObject.GetComponent<DragTongs>());
    }

}

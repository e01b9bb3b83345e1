/*
 * Lets the player drag a pin onto a wound and then runs the stitching sequence. A press swaps the
 * pin's mesh for a held version and puts the pointer on the wound, and an early release tweens the
 * pin back. The first drag frame whose box collider overlaps the wound's snaps the pin to a start
 * point. StitchWound then runs an eight-second descent, and onComplete clears the tool, brings in
 * the bandage and removes this component.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
public class DragPin : MonoBehaviour
{

    private Vector3 screenPoint;
    /// <summary>
    /// World-space gap between the pin and the cursor at press time, added back on each drag frame
    /// so the grabbed point stays under the cursor; a pin at (1,-4) with the cursor at (1.2,-3.8)
    /// gives (-0.2,-0.2).
    /// </summary>
    private Vector3 offset;

    public GameObject Pointer;
    public GameObject PinAfterPick;
    public GameObject WoundPart;
    public GameObject WoundAnim;
    public GameObject WoundStitchAnim;
    public GameObject Bandage;
    public GameObject ToolParticle;
    public GameObject Skin;
    /// <summary>
    /// Set on the first overlap with the wound and never cleared, so press, drag and release
    /// handling all stop while the snap and stitch tweens run.
    /// </summary>
    bool isDrag;

    void OnMouseDown()
    {

        if (!isDrag)
        {
            Skin.SetActive(true);
            ToolParticle.SetActive(false);
            screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
            offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
            Pointer.transform.position = WoundPart.transform.position;
            GetComponent<MeshRenderer>().enabled = false;
            PinAfterPick.SetActive(true);
            GetComponent<Animator>().enabled = false;
            Pointer.SetActive(true);
        }
    }
    void OnMouseUp()
    {
        if (!isDrag)
        {
            // Returns an unfinished drag to the resting spot; since this only runs while isDrag is
            // false, a release after the snap leaves the pin where it is.
            iTween.MoveTo(gameObject, iTween.Hash("x", 0.00f, "y", -4.0211f, "time", 0.3f));
            GetComponent<MeshRenderer>().enabled = true;
            PinAfterPick.SetActive(false);
            GetComponent<Animator>().enabled = true;
            Pointer.SetActive(false);
        }
    }
    public void StitchWound()
    {
        PinAfterPick.GetComponent<Animator>().enabled = true;
        if (GameManager.Instance.isScene)
        {
            // Slides five units down over eight seconds, after which iTween calls onComplete by
            // name on this object, so renaming that method breaks the chain.
            iTween.MoveTo(gameObject, iTween.Hash("y", (gameObject.transform.position.y - 5f), "time", 8f, "easetype", iTween.EaseType.linear,
                                                                 "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }
        else
        {
            iTween.MoveTo(gameObject, iTween.Hash("y", (gameObject.transform.position.y - 5f), "time", 8f, "easetype", iTween.EaseType.linear,
                                                                    "oncompletetarget", gameObject, "oncomplete", "onComplete"));
        }

        WoundAnim.SetActive(true);
        WoundAnim.GetComponent<Animator>().enabled = true;
        WoundStitchAnim.SetActive(true);
      
    }
    void OnMouseDrag()
    {
        if (isDrag)
            return;
        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
        transform.position = curPosition;
        if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundPart.GetComponent<BoxCollider>().bounds))
        {
            if (GameManager.Instance.isScene)
            {
                // The snap height depends on GameManager.isScene, which StitchingScene sets to
                // false, giving y 4.2 there; StitchWound is invoked by name when the snap ends.
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.04176885f, "y", 3.72368f, "time", 0.5f,
                                                                "oncompletetarget", gameObject, "oncomplete", "StitchWound"));
            }
            else if (!GameManager.Instance.isScene)
            {
                iTween.MoveTo(gameObject, iTween.Hash("x", -0.04176885f, "y", 4.2f, "time", 0.5f,
                                                                    "oncompletetarget", gameObject, "oncomplete", "StitchWound"));
            }
           
            Pointer.SetActive(false);
            isDrag = true;

        }
    }
    void onComplete()
    {
        if (!GameManager.Instance.isMute)
        {
            SoundEffectHelper.Instance.ToolCompletionSound();
        }
        Skin.SetActive(false);
        ToolParticle.SetActive(true);
        PinAfterPick.GetComponent<Animator>().enabled = false;
        iTween.MoveTo(gameObject, iTween.Hash("x", -8f,"time", 0.3f));
        iTween.MoveTo(Bandage, iTween.Hash("y", -4f, "time", 0.3f));
        // Removing the component ends all mouse handling for the pin.
        Destroy(gameObject.GetComponent<DragPin>());
    }
}

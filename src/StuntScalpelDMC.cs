/*
 * Lets the player drag a scalpel tool across wound targets, counting each one it touches. A press
 * records the start position and pointer offset, notifies targetObject, and either enlarges the
 * tool to 1.2 or swaps its look. Each drag frame moves the tool and tests collidingObject's box
 * against every active, enabled target. A hit plays gpTools[1]'s sound on the StuntScene, disables
 * the target's collider and shows its mesh. After four hits, MoveScalpelOut locks the tool, sends
 * it off-screen and has the StuntScene show the next tool.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Drag&Click object/move one object after other Control
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(AudioSource))]
public class StuntScalpelDMC : MonoBehaviour
{
    public StuntScene StuntScene_Objects;
    private Vector3 screenPoint;
    private Vector3 offset;
    private Quaternion startRotation;
    public GameObject collidingObject, targetObject;
    public string targetFunction, targetFunctionOnClick;
    public AudioClip Pressing;
    public float XPos_moveOnActive;
    public float rotationDegree_OnClick, delayTime, time;
    public bool isDragging, rotateFlag, sizeFlag, changeToolFlag;
    private Vector3 startPosition;
    int scalpelCuts = 0;
    public GameObject[] collisionObjects;

    private void Start()
    {
        //add code if any object not have AddComponent and want AddComponent
        if (gameObject.GetComponent<AudioSource>() == null)
        {
            gameObject.AddComponent<AudioSource>();
        }
        gameObject.GetComponent<AudioSource>().playOnAwake = false;
        gameObject.GetComponent<AudioSource>().clip = Pressing;
        startRotation = gameObject.transform.localRotation;
        iTween.MoveTo(gameObject, iTween.Hash("x", XPos_moveOnActive, "y", gameObject.transform.position.y, "time", 1f, "easeType", iTween.EaseType.linear));

    }
    void OnMouseDown()
    {
        gameObject.GetComponent<AudioSource>().Play();
        startPosition = gameObject.transform.position;

        // SendMessage expects targetObject to have a method named targetFunctionOnClick and logs
        // an error if no receiver is found.
        targetObject.SendMessage(targetFunctionOnClick);

        screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);

        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));

        // Pausing ScaleTo keeps a running scale tween from overriding the 1.2 scale; OnMouseUp
        // resumes it.
        iTween.Pause(gameObject, "ScaleTo");

        if (changeToolFlag)
        {
            gameObject.GetComponent<MeshRenderer>().enabled = false;
            gameObject.transform.GetChild(0).gameObject.SetActive(true);
        }
        else
        {
            gameObject.transform.localScale = new Vector3(1.2f, 1.2f);
        }

        if (rotateFlag)
            iTween.RotateTo(gameObject, iTween.Hash("x", gameObject.transform.localRotation.eulerAngles.x, "y", gameObject.transform.localRotation.eulerAngles.y, "z", rotationDegree_OnClick, "time", time, "easeType", iTween.EaseType.linear));
    }
    void OnMouseUp()
    {
        // isDragging is set only while the tool is leaving, so a release at that point must not
        // pull it back.
        if (isDragging)
        {
            return;
        }
        iTween.Resume(gameObject, "ScaleTo");

        gameObject.transform.position = startPosition;

        gameObject.transform.localScale = new Vector3(1, 1);

        gameObject.transform.rotation = startRotation;
    }
    void OnMouseDrag()
    {
        if (isDragging)
        {
            return;
        }

        Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

        Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;

        transform.position = curPosition;


        for (int i = 0; i <= collisionObjects.Length - 1; i++)
        {
            // Disabled colliders fail this test, so each target counts once; with no break,
            // overlapping targets can all count in the same frame.
            if ((collidingObject != null) && (collisionObjects[i].activeSelf) && (collisionObjects[i].GetComponent<BoxCollider>() != null) && (collisionObjects[i].GetComponent<BoxCollider>().enabled))
            {
                if (collidingObject.GetComponent<BoxCollider>().bounds.Intersects(collisionObjects[i].GetComponent<BoxCollider>().bounds))
                {
                    StuntScene_Objects.gpTools[1].GetComponent<AudioSource>().Play();

                    collisionObjects[i].GetComponent<BoxCollider>().enabled = false;

                    collisionObjects[i].GetComponent<MeshRenderer>().enabled = true;
                    scalpelCuts++;

                    // Reaching four cuts starts MoveScalpelOut.
                    if (scalpelCuts >= 4)
                    {
                        StartCoroutine(MoveScalpelOut());
                    }

                    // With a delayTime of 0, no CallTargetFunction is scheduled; otherwise, after
                    // the delay it resets the scale and sends targetFunction.
                    if (delayTime != 0)
                    {
                        Invoke("CallTargetFunction", delayTime);
                    }
                }
            }
        }
    }
    public void CallTargetFunction()
    {
        gameObject.transform.localScale = new Vector3(1, 1);

        targetObject.SendMessage(targetFunction);
    }
    IEnumerator MoveScalpelOut()
    {
        // The tool stays draggable for one more second before isDragging locks it.
        yield return new WaitForSeconds(1f);
        isDragging = true;
        gameObject.GetComponent<moveTo>().MoveOutOfScreen = true;
        gameObject.GetComponent<moveTo>().enabled = true;

        // Pointers are hidden and cutComplete is shown as the tool exits; scalpelCuts here is the
        // StuntScene's object, not this class's counter field.
        StuntScene_Objects.woundPointers.SetActive(false);
        StuntScene_Objects.cutComplete.SetActive(true);
        StuntScene_Objects.scalpelCuts.SetActive(false);

        // 1.1 s after the exit starts, callShowNextTool advances the shared tool counter.
        yield return new WaitForSeconds(1.1f);
        StuntScene_Objects.callShowNextTool();
    }
}

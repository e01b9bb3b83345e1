/*
 * Plays an intro sequence as a chain of iTween callbacks, each step starting only when the
 * previous tween's oncomplete fires. Start drops the first child in while moving the machine,
 * ScalingObject shows the heart, moves the second child and scales this object, MoveButtons slides
 * two buttons, and MovePlayButton slides the remaining one.
 */
using UnityEngine;

public class DropDownThenAnnimate : MonoBehaviour
{
    Vector3 StartPosition;
    public GameObject Buttons;
    public GameObject Machine;
    public GameObject Heart;
    // Use this for initialization
    void Start()
    {
        StartPosition = gameObject.transform.position;
        // Parks this object at y 7 and z 0, keeping x, while the children's targets below are
        // world positions built from the saved start; a start y of -2 sends the first child to
        // 1.5.
        gameObject.transform.position = new Vector3(StartPosition.x, 7, 0);
        iTween.MoveTo(gameObject.transform.GetChild(0).gameObject, iTween.Hash("x", StartPosition.x, "y", StartPosition.y+3.5,
            "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ScalingObject"));
        iTween.MoveTo(Machine, iTween.Hash("x", 0.00f, "y", -1.933561f, "time", 1f, "easetype", iTween.EaseType.linear));

    }
    
    public void ScalingObject()
    {
        Heart.SetActive(true);
        iTween.MoveTo(gameObject.transform.GetChild(1).gameObject, iTween.Hash("x", StartPosition.x, "y", StartPosition.y+2.5,
            "time", 1f, "easetype", iTween.EaseType.linear));
        iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y",1f,
            "time", 0.4f, "easetype", iTween.EaseType.linear,
                                                                "oncompletetarget", gameObject, "oncomplete", "MoveButtons"));
    }
    public void MoveButtons()
    {
        iTween.MoveTo(Buttons.transform.GetChild(1).gameObject, iTween.Hash("x", -2.7f, "time", 0.5f, "easetype", iTween.EaseType.linear));
        iTween.MoveTo(Buttons.transform.GetChild(2).gameObject, iTween.Hash("x", 1.79f, "time", .5f, "easetype", iTween.EaseType.linear,
            "oncompletetarget", gameObject, "oncomplete", "MovePlayButton"));

    }
    public void MovePlayButton()
    {
        iTween.MoveTo(Buttons.transform.GetChild(0).gameObject, iTween.Hash("x", 2.37f, "time", .5f, "easetype", iTween.EaseType.linear));
    }
    // Update is called once per frame
    void Update()
    {

    }
}

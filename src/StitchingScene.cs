/*
 * Runs the opening steps of a stitching scene through button handlers and iTween callbacks. Start
 * places the pointer on the first retractor and clears GameManager.isScene, which sets DragPin's
 * snap height. Clicking that retractor slides it away and then enables the second one, whose click
 * slides it off, brings the background in and starts the wound animation. The background's arrival
 * brings the pin in and shows the second wound.
 */
using UnityEngine;

public class StitchingScene : MonoBehaviour
{

    public GameObject Retracter1;
    public GameObject Retracter2;
    public GameObject pointer;
    public GameObject Background;
    public GameObject woundanim;
    public GameObject Wound2;
    public GameObject Pin;
    // Use this for initialization
    void Start()
    {
         pointer.transform.position = Retracter1.transform.position;
         pointer.SetActive(true);
         GameManager.Instance.isScene = false;
    }
   
   public void onbackbuttonclick() {

       // Scenes are loaded by name, so each name must match a scene in the build.
       Application.LoadLevel("LevelSelection");
   }
   public void onnextbuttonclick()
   {

       Application.LoadLevel("SmilyFace");
   }
   public void OnRetracter1Click()
   {

       iTween.MoveTo(Retracter1, iTween.Hash("x", 6f, "time", 1f, "easetype", iTween.EaseType.linear,
                                                       "oncompletetarget", gameObject, "oncomplete", "OpenRetracter2Button"));
       pointer.SetActive(false);
   }
   public void OpenRetracter2Button()
   {
       // Enabling the tk2dButton here ties the second retractor's click to the first one having
       // finished its slide.
       Retracter2.GetComponent<tk2dButton>().enabled = true;
       pointer.transform.position = Retracter2.transform.position;
       pointer.SetActive(true);
   }
   public void OnRetracter2Click()
   {
       iTween.MoveTo(Retracter2, iTween.Hash("x", -6f, "time", 1f, "easetype", iTween.EaseType.linear));
       iTween.MoveTo(Background, iTween.Hash("x", 0.00f, "time", 0.5f, "easetype", iTween.EaseType.linear,
                                                        "oncompletetarget", gameObject, "oncomplete", "ShowWound2"));
       woundanim.SetActive(true);
       woundanim.GetComponent<Animator>().enabled = true;
       pointer.SetActive(false);

   }
   public void ShowWound2()
   {
       pointer.SetActive(false);
       iTween.MoveTo(Pin, iTween.Hash("y",  -4f ,
                                                       "time", 0.3f));
       Wound2.SetActive(true);
       Wound2.GetComponent<Animator>().enabled = false;
   }
    // Update is called once per frame
    void Update()
    {

    }
}

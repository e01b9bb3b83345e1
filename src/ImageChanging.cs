/*
 * While enabled, swaps which of this object's and afterObject's MeshRenderers is visible every 0.5
 * s, rescheduling itself through Invoke. OnDisable sets StopChangingImage so the next pending call
 * ends the chain.
 */
using UnityEngine;

public class ImageChanging : MonoBehaviour 
{
	public GameObject afterObject;
	private bool StopChangingImage;

	void Start () 
	{
	
	}

	public void ChangeImage()
	{
		if(StopChangingImage == false)
		{
			if(gameObject.GetComponent <MeshRenderer>().enabled == true)
			{
				gameObject.GetComponent <MeshRenderer>().enabled = false;
				afterObject.GetComponent <MeshRenderer>().enabled = true;

				Invoke("ChangeImage",0.5f);

			}
			else
			{
				gameObject.GetComponent <MeshRenderer>().enabled = true;
				afterObject.GetComponent <MeshRenderer>().enabled = false;

				Invoke("ChangeImage",0.5f);

			}
		}
	}

	void OnEnable()
	{
		StopChangingImage = false;
		ChangeImage();
	}
	
	void OnDisable()
	{
		StopChangingImage = true;
	}
}

/*
 * Points the main camera's SmoothFollow at lookToFork from distance 2 while a "lifter"-tagged
 * collider is inside this trigger, and at forklifter from distance 2.5 otherwise.
 */
using UnityEngine;

public class Triggered : MonoBehaviour {

	bool  changeLook;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(changeLook == true)
		{
			// When both static shiftControl flags are true, neither branch retargets the camera,
			// so it keeps whatever target it had.
			if((PickUp.shiftControl && dropDown.shiftControl)== false)
			{
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("lookToFork").transform);				
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 2;
			}
		} else {
			if((PickUp.shiftControl && dropDown.shiftControl) == false)
			{
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("forklifter").transform);				
				GameObject.Find("Main Camera").GetComponent<SmoothFollow>().distance = 2.5f;
			}
		}
	}

	void OnTriggerEnter (Collider entered)
	{
		if((entered.collider.tag) == "lifter") 
		{
				changeLook = true;
		}
	}

	void OnTriggerExit (Collider left)
	{
		if((left.collider.tag) == "lifter")
		{
			changeLook = false;	
		}
	}
}

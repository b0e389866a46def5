using UnityEngine;

public class lookAt : MonoBehaviour {

	public GameObject parking;
	// Use this for initialization
	void Start () {
	
		// Finds "Parking" once by name, then faces it every frame.
		parking = GameObject.Find ("Parking");
	}
	
	// Update is called once per frame
	void Update () {
	
		transform.LookAt (parking.transform);
	}
}

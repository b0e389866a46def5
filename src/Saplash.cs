using UnityEngine;

public class Saplash : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Shows the splash for one second, then loads scene index 1.
		Invoke ("loadMenu",1.0f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void loadMenu()
	{
		Application.LoadLevel (1);
	}
}

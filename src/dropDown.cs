/*
 * Tracks each load through lifting and dropping, with every instance sharing progress through the
 * static count, shiftControl and zz fields. Lifting a load to local height 6.75 tags it picked,
 * and touching a body-tagged collider while picked tags it dropped. Stone contact while picked, or
 * an unlifted load hitting the body, sends game over code 3 to the main camera.
 */
using UnityEngine;

public class dropDown : MonoBehaviour {
	bool picked;
	public Transform[] position;
	public Transform green;
	public static int count;
	public static bool shiftControl;
	public GameObject lifter;
	public GameObject fork;
	public GameObject up;
	public GameObject down;
	bool gameOver;
	public Transform arrow;
	public static float zz;
	private GameObject truck;

	
	// Use this for initialization
	void Start () {
		truck = GameObject.Find ("Truck");
		zz = - 0.5f;
		gameOver = false;
		shiftControl = false;
		count = 0;
		picked = false;
	}
	
	// Update is called once per frame
	void Update () {
		// The picked flag makes each lift count once; a load adds one on lift and one on drop, so
		// count is odd while a load is carried.
		if(this.transform.localPosition.y >= 6.75f && picked == false)
		{
			count ++;
			this.gameObject.tag = "picked";
			picked = true;
		}
		// The green marker follows position[count], and the guard stops indexing once count
		// reaches 6.
		if(count < 6)
		{
			green.localPosition = position[count].transform.localPosition;
		}

		// A count of 6 means three loads were lifted and dropped. Completion is reported once, 3
		// seconds later: the shared shiftControl keeps every load from scheduling it again.
		if(count == 6 && gameOver == false && shiftControl == false)
		{
			shiftControl = true;
			Invoke("levelCompleted",3.0f);

		}

		 // A dropped load loses its Rigidbody and is set upright.
		 if(this.transform.tag == "dropped")
		{
			Destroy(this.transform.gameObject.GetComponent<Rigidbody>());
			this.transform.localRotation = Quaternion.Euler(0,0,0);
		
		}
	}
	
	
	void OnCollisionEnter (Collision collided) 
	{
		if((this.collider.tag == "picked" &&  picked == true) && collided.collider.tag == "body" )
		{
			fork.gameObject.GetComponent<BoxCollider>().enabled = false;			
			// The fork collider stays off for 5 seconds, then enableCollider turns it back on.
			Invoke("enableCollider",5.0f);

			this.transform.gameObject.tag = "dropped";

			picked = false;
			// zz rises 0.25 per drop: from -0.5 it reads -0.25, 0, then 0.25 after three drops.
			zz = zz + 0.25f;
			count ++;
		}


		if(this.collider.tag == "picked" && collided.collider.tag == "Stone" && gameOver == false )
		{
			gameOver = true;
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",3);
		}

		// A load still untagged, never lifted, that touches the body also ends the game.
		if(this.collider.tag == "Untagged" && collided.collider.tag == "body" && gameOver == false )
		{
			gameOver = true;
			GameObject.Find("Main Camera").SendMessage("GameOverMessage",3);
		}
	}

	void truckSet ()
	{		
		green.gameObject.SetActive(false);
		Invoke("disableControls",2.0f);
		lifter.gameObject.GetComponent<CarController>().enabled = false;
		lifter.gameObject.GetComponent<Rotation>().enabled = false;
		lifter.gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionZ;
		fork.gameObject.GetComponent<BoxCollider>().enabled = false;	
		GameObject.Find ("Truck").GetComponent<Rigidbody> ().isKinematic = false;
		GameObject.Find("Truck").GetComponent<CarController>().enabled = true;		
		GameObject.Find("Truck").GetComponent<Rotation>().enabled = true;
		GameObject.Find("Main Camera").GetComponent<SmoothFollow>().SetTarget(GameObject.Find("Truck").transform);
		GameObject.Find ("Main Camera").GetComponent<SmoothFollow>().distance = 3;
		GameObject.Find ("Main Camera").GetComponent<SmoothFollow>().height = 1;
	}
	void disableControls()
	{
		up.SetActive(false);
		down.SetActive(false);
	}

	void OnCollisionStay (Collision collisionInfo ) {
		foreach (ContactPoint contact in collisionInfo.contacts) {
			
			// The Stone check is repeated per contact here, catching contact that began before the
			// load was tagged picked.
			if((contact.thisCollider.tag == "picked") && contact.otherCollider.tag == "Stone" && gameOver == false)
			{
				gameOver = true;
				GameObject.Find("Main Camera").SendMessage("GameOverMessage",3);
			}
			
			
		}
	}

	void enableCollider ()
	{
		fork.gameObject.GetComponent<BoxCollider>().enabled = true;
	}
	void levelCompleted ()
	{
		gameOver = true;
		GameObject.Find("Main Camera").SendMessage("GameOverMessage",1);
	}

	
}

/*
 * Creates every object at construction, in whatever scene is current, then runs one zero-length
 * frame so that each enabled behaviour's Start has run before the caller acts. The three loads
 * each get a dropDown wired to the same markers, lifter and fork, so what one load changes in
 * those objects the next one sees. Lift and Drop each move a load and run another zero-length
 * frame. Drop first sends the landing collision that Hit builds, and Outcome reads back the
 * game-over text.
 */
using UnityEngine;
using UnityEngine.UI;

// A level scene with the objects that the level scripts look up, built in the scene just loaded
// and run for its first frame.
public class Level
{
	/// <summary>
	/// These are kept in fields because GameObject.Find skips inactive objects such as innerCamera
	/// and arrow.
	/// </summary>
	public GameObject camera, lifter, truck, fork, green, up, down, body, stone, ground, innerCamera, arrow, cameraSwitch;
	public GameObject[] loads = new GameObject[3];
	public Transform[] positions = new Transform[6];
	public Traffic traffic;

	public Level()
	{
		camera = new GameObject("Main Camera");
		camera.AddComponent<GameController>();
		camera.AddComponent<Timer>();
		camera.AddComponent<SmoothFollow>();
		new GameObject("TimerText").AddComponent<Text>();
		new GameObject("GameOverText").AddComponent<Text>();
		lifter = Vehicle("forklifter");
		lifter.tag = "car";
		// The truck stands still, kinematic with driving and steering off, until the hand-over
		// switches these the other way, as TruckSetHandsControlToTheTruck checks.
		truck = Vehicle("Truck");
		truck.GetComponent<Rigidbody>().isKinematic = true;
		truck.GetComponent<CarController>().enabled = false;
		truck.GetComponent<Rotation>().enabled = false;
		new GameObject("lookToFork").transform.position = new Vector3(0, 7, 1);
		new GameObject("RotatingObject");
		new GameObject("Parking").transform.position = new Vector3(20, 0, 0);
		fork = Solid("fork", "lifter");
		body = Solid("body", "body");
		stone = Solid("stone", "Stone");
		ground = Solid("ground", "Untagged");
		innerCamera = new GameObject("innerCamera");
		// CameraSwitch.Start copies this inactive state into its static flag, so the first click
		// turns the inner view and the arrow on.
		innerCamera.SetActive(false);
		arrow = new GameObject("arrow");
		arrow.AddComponent<lookAt>();
		arrow.SetActive(false);
		cameraSwitch = new GameObject("cameraSwitch");
		CameraSwitch view = cameraSwitch.AddComponent<CameraSwitch>();
		view.innerCamera = innerCamera;
		view.arrow = arrow;
		green = new GameObject("green marker");
		up = new GameObject("up");
		down = new GameObject("down");
		// Six markers lie along x at 0 to 5; localPosition here is the world position, so each
		// marker sits exactly at (i, 0, 0).
		for (int i = 0; i < positions.Length; i++)
		{
			positions[i] = new GameObject("position").transform;
			positions[i].localPosition = new Vector3(i, 0, 0);
		}
		for (int i = 0; i < loads.Length; i++)
		{
			loads[i] = Solid("load", "Untagged");
			loads[i].AddComponent<Rigidbody>();
			loads[i].AddComponent<LoadFall>();
			dropDown load = loads[i].AddComponent<dropDown>();
			load.position = positions;
			load.green = green.transform;
			load.lifter = lifter;
			load.fork = fork;
			load.up = up;
			load.down = down;
		}
		GameObject car = new GameObject("traffic");
		car.AddComponent<NavMeshAgent>();
		traffic = car.AddComponent<Traffic>();
		traffic.Targets = new[] { new GameObject("crossing"), new GameObject("gate") };
		traffic.Targets[0].transform.position = new Vector3(6, 0, 0);
		traffic.Targets[1].transform.position = new Vector3(6, 0, 8);
		PlayerLoop.Frame(0);
	}

	public string Outcome { get { return GameObject.Find("GameOverText").GetComponent<Text>().text; } }

	static GameObject Vehicle(string name)
	{
		GameObject vehicle = new GameObject(name);
		vehicle.AddComponent<Rigidbody>();
		vehicle.AddComponent<CarController>();
		vehicle.AddComponent<Rotation>();
		return vehicle;
	}

	public static GameObject Solid(string name, string tag)
	{
		GameObject solid = new GameObject(name);
		solid.tag = tag;
		solid.AddComponent<BoxCollider>();
		return solid;
	}

	// What physics reports when load touches other.
	public static Collision Hit(GameObject load, GameObject other)
	{
		return new Collision { collider = other.GetComponent<Collider>(), contacts = new[] { new ContactPoint { thisCollider = load.GetComponent<Collider>(), otherCollider = other.GetComponent<Collider>() } } };
	}

	public void Lift(GameObject load)
	{
		load.transform.localPosition = new Vector3(0, 6.75f, 0);
		PlayerLoop.Frame(0);
	}

	public void Drop(GameObject load)
	{
		load.transform.localPosition = new Vector3(0, 2, 0);
		load.SendMessage("OnCollisionEnter", Hit(load, body));
		PlayerLoop.Frame(0);
	}
}

/*
 * Drives the level scripts frame by frame: each test starts by loading scene 4, usually builds a
 * Level, then moves the clock with PlayerLoop.Frame and sends the messages that physics, triggers
 * and clicks would send. Camera checks go through Target, which undoes the SmoothFollow offset.
 * Statics survive scene loads, but GameController and CameraSwitch reset theirs in Start.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests
{
	/// <summary>
	/// Loading first empties the object list, so Find matches only this Level's objects.
	/// </summary>
	static Level NewLevel()
	{
		Scene.Load(4);
		return new Level();
	}

	// Where the camera's target stands, when the camera is height above and distance behind it.
	static Vector3 Target(float height, float distance)
	{
		Vector3 camera = GameObject.Find("Main Camera").transform.position;
		return new Vector3(camera.x, camera.y - height, camera.z + distance);
	}

	[Fact]
	public void TimerCountsDownAndEndsTheGameWhenTheLevelTimeHasPassed()
	{
		Level level = NewLevel();
		// After 10 seconds the text shows 120 - 10 = 110 and the elapsed 10 seconds are saved as
		// Seconds. The clock then reaches 119.5, still in time, and at 120 the time is up.
		PlayerLoop.Frame(10);
		PlayerLoop.Frame(0);
		Assert.Equal("110", GameObject.Find("TimerText").GetComponent<Text>().text);
		Assert.Equal(10, PlayerPrefs.GetInt("Seconds"));
		PlayerLoop.Frame(109.5f);
		Assert.False(GameController.IsGameOver);
		PlayerLoop.Frame(0.5f);
		Assert.Equal("Time up", level.Outcome);
	}

	// A timer that the engine does not run, so that the test calls it alone.
	static Timer StoppedTimer()
	{
		Scene.Load(4);
		Timer timer = new GameObject("timer").AddComponent<Timer>();
		timer.enabled = false;
		timer.Start();
		return timer;
	}

	[Fact]
	public void PausedStretchesAreLeftOutOfTheElapsedTime()
	{
		// The clock runs 2, is paused 3, runs 1, is paused 4 and runs 1, so only the 2 + 1 + 1 = 4
		// running seconds count.
		Timer timer = StoppedTimer();
		PlayerLoop.Frame(2);
		timer.pause();
		PlayerLoop.Frame(3);
		timer.resume();
		PlayerLoop.Frame(1);
		timer.pause();
		PlayerLoop.Frame(4);
		timer.resume();
		PlayerLoop.Frame(1);
		Assert.Equal(4, timer.GetElapsedTime());
	}

	[Fact]
	public void IncrementPastNowAndDecrementBelowZeroRestartTheTimer()
	{
		// At 10 seconds, Increment(4) leaves 6, and Increment(20) would pass the present, so the
		// timer starts over at 0. Five seconds later Decrement(3) gives 8, and Decrement(20) would
		// go below zero, so it restarts again.
		Timer timer = StoppedTimer();
		PlayerLoop.Frame(10);
		timer.Increment(4);
		Assert.Equal(6, timer.GetElapsedTime());
		timer.Increment(20);
		Assert.Equal(0, timer.GetElapsedTime());
		PlayerLoop.Frame(5);
		timer.Decrement(3);
		Assert.Equal(8, timer.GetElapsedTime());
		timer.Decrement(20);
		Assert.Equal(0, timer.GetElapsedTime());
	}

	[Fact]
	public void ToggleFiresOnceEachDuration()
	{
		// With a 30-second duration, Toggle is false at 29, true once at 30 and false on the next
		// call, then true again at 60.
		Timer timer = StoppedTimer();
		timer.SetTimeDuration(30);
		PlayerLoop.Frame(29);
		Assert.False(timer.Toggle());
		PlayerLoop.Frame(1);
		Assert.True(timer.Toggle());
		Assert.False(timer.Toggle());
		PlayerLoop.Frame(30);
		Assert.True(timer.Toggle());
	}

	[Fact]
	public void TheFirstOutcomeEndsTheGameAndANewLevelStartsIt()
	{
		// Code 3 picks outcomes[2], Game over. The later code 1 finds IsGameOver set and changes
		// nothing, and the new level's GameController.Start clears the flag.
		Level level = NewLevel();
		level.camera.SendMessage("GameOverMessage", 3);
		Assert.True(GameController.IsGameOver);
		Assert.Equal("Game over", level.Outcome);
		level.camera.SendMessage("GameOverMessage", 1);
		Assert.Equal("Game over", level.Outcome);
		NewLevel();
		Assert.False(GameController.IsGameOver);
	}

	[Fact]
	public void ThreeLoadsLiftedAndDroppedCompleteTheLevel()
	{
		// The first lift moves green to positions[1], (1, 0, 0), and the drop moves it to
		// positions[2]. The drop also straightens the tilt of 20 and keeps the fork collider off
		// until the 5-second frame. Completion comes 2.75 + 0.25 = 3 seconds after the third drop.
		Level level = NewLevel();
		GameObject load = level.loads[0];
		level.Lift(load);
		Assert.Equal("picked", load.tag);
		Assert.Equal(level.positions[1].position, level.green.transform.position);
		load.transform.localRotation = Quaternion.Euler(0, 0, 20);
		level.Drop(load);
		Assert.Equal("dropped", load.tag);
		Assert.Null(load.GetComponent<Rigidbody>());
		Assert.Equal(Quaternion.Euler(0, 0, 0), load.transform.localRotation);
		Assert.Equal(level.positions[2].position, level.green.transform.position);
		Assert.False(level.fork.GetComponent<BoxCollider>().enabled);
		PlayerLoop.Frame(5);
		Assert.True(level.fork.GetComponent<BoxCollider>().enabled);
		level.Lift(level.loads[1]);
		level.Drop(level.loads[1]);
		level.Lift(level.loads[2]);
		level.Drop(level.loads[2]);
		PlayerLoop.Frame(2.75f);
		Assert.False(GameController.IsGameOver);
		PlayerLoop.Frame(0.25f);
		Assert.Equal("Level completed", level.Outcome);
		// Completion is reported once: no second report is left waiting.
		GameController.IsGameOver = false;
		PlayerLoop.Frame(3);
		Assert.False(GameController.IsGameOver);
	}

	[Fact]
	public void ALoadOnAStoneOrOnTheBodyBeforeItWasLiftedEndsTheGame()
	{
		foreach (string message in new[] { "OnCollisionEnter", "OnCollisionStay" })
		{
			Level level = NewLevel();
			level.Lift(level.loads[0]);
			level.loads[0].SendMessage(message, Level.Hit(level.loads[0], level.stone));
			Assert.Equal("Game over", level.Outcome);
		}
		Level unlifted = NewLevel();
		unlifted.loads[0].SendMessage("OnCollisionEnter", Level.Hit(unlifted.loads[0], unlifted.body));
		Assert.Equal("Game over", unlifted.Outcome);
	}

	[Fact]
	public void TruckSetHandsControlToTheTruck()
	{
		// With the truck at (5, 0, 5), Target(1, 3) expects the camera at (5, 1, 2). The up marker
		// is still on at 1.75 seconds and is off, with down, by 2 seconds.
		Level level = NewLevel();
		level.truck.transform.position = new Vector3(5, 0, 5);
		level.loads[0].SendMessage("truckSet");
		PlayerLoop.Frame(0);
		Assert.False(level.green.activeSelf);
		Assert.False(level.lifter.GetComponent<CarController>().enabled);
		Assert.False(level.lifter.GetComponent<Rotation>().enabled);
		Assert.Equal(RigidbodyConstraints.FreezePositionZ, level.lifter.GetComponent<Rigidbody>().constraints);
		Assert.False(level.fork.GetComponent<BoxCollider>().enabled);
		Assert.False(level.truck.GetComponent<Rigidbody>().isKinematic);
		Assert.True(level.truck.GetComponent<CarController>().enabled);
		Assert.True(level.truck.GetComponent<Rotation>().enabled);
		Assert.Equal(level.truck.transform.position, Target(1, 3));
		PlayerLoop.Frame(1.75f);
		Assert.True(level.up.activeSelf);
		PlayerLoop.Frame(0.25f);
		Assert.False(level.up.activeSelf);
		Assert.False(level.down.activeSelf);
	}

	[Fact]
	public void AFallenLoadTurnsTheCameraAndEndsTheGame()
	{
		// The fall at (3, 0, 2) moves RotatingObject there and the camera to (3, 5, 1). The lifter
		// turns kinematic within a second, and the game ends at 1 + 8.5 + 0.5 = 10 seconds, not at
		// 9.5.
		Level level = NewLevel();
		level.cameraSwitch.SendMessage("OnMouseUp");
		GameObject load = level.loads[0];
		load.transform.position = new Vector3(3, 0, 2);
		load.SendMessage("OnCollisionStay", Level.Hit(load, level.ground));
		PlayerLoop.Frame(0);
		Assert.Equal(load.transform.position, GameObject.Find("RotatingObject").transform.position);
		Assert.Equal(load.transform.position, Target(5, 1));
		Assert.False(level.innerCamera.activeSelf);
		Assert.False(level.arrow.activeSelf);
		Assert.False(level.lifter.GetComponent<Rigidbody>().isKinematic);
		PlayerLoop.Frame(1);
		Assert.True(level.lifter.GetComponent<Rigidbody>().isKinematic);
		PlayerLoop.Frame(8.5f);
		Assert.False(GameController.IsGameOver);
		PlayerLoop.Frame(0.5f);
		Assert.Equal("Game over", level.Outcome);
	}

	[Fact]
	public void AFallenLoadActsOnceAndNotAfterTheGameIsOver()
	{
		// Only the first fall, at (1, 0, 1), moves RotatingObject. Once code 2 has ended the game,
		// a fall moves nothing and leaves the lifter non-kinematic.
		Level level = NewLevel();
		GameObject load = level.loads[0];
		load.transform.position = new Vector3(1, 0, 1);
		load.SendMessage("OnCollisionStay", Level.Hit(load, level.ground));
		load.transform.position = new Vector3(3, 0, 2);
		load.SendMessage("OnCollisionStay", Level.Hit(load, level.ground));
		Assert.Equal(new Vector3(1, 0, 1), GameObject.Find("RotatingObject").transform.position);

		Level over = NewLevel();
		over.camera.SendMessage("GameOverMessage", 2);
		over.loads[0].transform.position = new Vector3(3, 0, 2);
		over.loads[0].SendMessage("OnCollisionStay", Level.Hit(over.loads[0], over.ground));
		PlayerLoop.Frame(1);
		Assert.NotEqual(over.loads[0].transform.position, GameObject.Find("RotatingObject").transform.position);
		Assert.False(over.lifter.GetComponent<Rigidbody>().isKinematic);
	}

	[Fact]
	public void AClickTurnsTheInnerCameraOnAndASecondOff()
	{
		Level level = NewLevel();
		level.cameraSwitch.SendMessage("OnMouseUp");
		Assert.True(CameraSwitch.flag);
		Assert.True(level.innerCamera.activeSelf && level.arrow.activeSelf);
		level.cameraSwitch.SendMessage("OnMouseUp");
		Assert.False(CameraSwitch.flag);
		Assert.False(level.innerCamera.activeSelf || level.arrow.activeSelf);
	}

	[Fact]
	public void TheForkCameraFollowsTheLifterWhileItIsInTheTrigger()
	{
		// A crate tagged Stone leaves the camera on the lifter at height 5, distance 2.5. The fork
		// moves it to lookToFork (0, 7, 1) at height 5, distance 2, and leaving brings it back.
		// Entering with both shiftControl flags set does not move it.
		Level level = NewLevel();
		GameObject trigger = new GameObject("trigger");
		trigger.AddComponent<Triggered>();
		Vector3 fork = GameObject.Find("lookToFork").transform.position;
		trigger.SendMessage("OnTriggerEnter", Level.Solid("crate", "Stone").GetComponent<Collider>());
		PlayerLoop.Frame(0);
		Assert.Equal(level.lifter.transform.position, Target(5, 2.5f));
		trigger.SendMessage("OnTriggerEnter", level.fork.GetComponent<Collider>());
		PlayerLoop.Frame(0);
		Assert.Equal(fork, Target(5, 2));
		trigger.SendMessage("OnTriggerExit", level.fork.GetComponent<Collider>());
		PlayerLoop.Frame(0);
		Assert.Equal(level.lifter.transform.position, Target(5, 2.5f));
		PickUp.shiftControl = dropDown.shiftControl = true;
		trigger.SendMessage("OnTriggerEnter", level.fork.GetComponent<Collider>());
		PlayerLoop.Frame(0);
		PickUp.shiftControl = false;
		Assert.Equal(level.lifter.transform.position, Target(5, 2.5f));
	}

	[Fact]
	public void TrafficRunsToEachTargetInTurnAndStartsAgain()
	{
		// Speed 8 in 0.25-second frames is 2 units a frame, so the origin to the crossing takes 3
		// frames, the crossing to the gate 4 and the way back 4, well inside the 20-frame cap.
		Traffic traffic = NewLevel().traffic;
		GameObject car = traffic.gameObject;
		Assert.Equal(8, car.GetComponent<NavMeshAgent>().speed);
		foreach (GameObject target in new[] { traffic.Targets[0], traffic.Targets[1], traffic.Targets[0] })
		{
			int frames = 0;
			while (car.transform.position != target.transform.position && frames++ < 20)
			{
				PlayerLoop.Frame(0.25f);
			}
			Assert.Equal(target.transform.position, car.transform.position);
		}
	}

	[Fact]
	public void TheArrowFacesTheParking()
	{
		// From the origin, parking at (3, 0, 4) is 5 away, so forward is (0.6, 0, 0.8). The last
		// case moves the arrow behind the parking, so it faces +z.
		Scene.Load(4);
		GameObject parking = new GameObject("Parking");
		parking.transform.position = new Vector3(3, 0, 4);
		GameObject arrow = new GameObject("arrow");
		arrow.AddComponent<lookAt>();
		PlayerLoop.Frame(0);
		Assert.Equal(new Vector3(0.6f, 0, 0.8f), arrow.transform.forward);
		parking.transform.position = new Vector3(0, 0, -2);
		PlayerLoop.Frame(0);
		Assert.Equal(new Vector3(0, 0, -1), arrow.transform.forward);
		arrow.transform.position = new Vector3(0, 0, -4);
		PlayerLoop.Frame(0);
		Assert.Equal(new Vector3(0, 0, 1), arrow.transform.forward);
	}
}

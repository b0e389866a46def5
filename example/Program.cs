// Does the engine's part for one play of the game: builds each scene that the scripts expect with
// the stand-in, runs its frames, and sends the clicks, collisions and triggers of a player and physics.
using System;
using UnityEngine;
using UnityEngine.UI;

void Frames(float seconds)
{
	for (float t = 0; t < seconds; t += 0.25f)
	{
		PlayerLoop.Frame(0.25f);
	}
}

string At(GameObject thing)
{
	return $"{thing.name} at {Show(thing.transform.position)}";
}

string Show(Vector3 v)
{
	return $"({v.x}, {v.y}, {v.z})";
}

void Click(GameObject button)
{
	PlayerLoop.Frame(0);
	button.SendMessage("OnMouseDown");
	button.SendMessage("OnMouseUp");
	PlayerLoop.Frame(0);
}

new GameObject("splash").AddComponent<Saplash>();
PlayerLoop.Frame(0);
Frames(1);
Console.WriteLine($"Splash: after a second scene {Application.loadedLevel} is loaded");

GameObject loading = new GameObject("loading");
loading.SetActive(false);
SelectLevel play = new GameObject("SelectLevel").AddComponent<SelectLevel>();
play.loading = loading;
Click(play.gameObject);
Console.WriteLine($"Menu: the button played {play.audio.lastPlayed.name}, showed loading ({loading.activeSelf}) and loaded scene {Application.loadedLevel}");

// The level chooser, a scene that is not in these scripts, leaves the chosen level here.
PlayerPrefs.SetInt("selectedLevel", 4);
Click(new GameObject("Select").AddComponent<Select>().gameObject);
Console.WriteLine($"Select: loaded level {Application.loadedLevel}");

Level level = new Level();
GameObject trigger = new GameObject("trigger");
trigger.AddComponent<Triggered>();
for (int second = 1; second <= 3; second++)
{
	Frames(1);
	Console.WriteLine($"Level: TimerText shows {GameObject.Find("TimerText").GetComponent<Text>().text}, {At(level.traffic.gameObject)} on its way to {level.traffic.temp.name}");
}
trigger.SendMessage("OnTriggerEnter", level.fork.GetComponent<Collider>());
Frames(0.25f);
Console.WriteLine($"Fork camera: the lifter is in the trigger, {At(level.camera)} looks at {At(GameObject.Find("lookToFork"))}");
trigger.SendMessage("OnTriggerExit", level.fork.GetComponent<Collider>());
Click(level.cameraSwitch);
Frames(0.25f);
Console.WriteLine($"Camera switch: inner camera on {level.innerCamera.activeSelf}, arrow faces {Show(level.arrow.transform.forward)} to {At(GameObject.Find("Parking"))}");
foreach (GameObject load in level.loads)
{
	level.Lift(load);
	Console.Write($"Load: {load.tag}, {At(level.green)}; ");
	level.Drop(load);
	Console.WriteLine($"{load.tag}, {At(level.green)}");
}
// The pick-up control's part in the hand-over, which these scripts do not hold.
PickUp.shiftControl = true;
level.loads[0].SendMessage("truckSet");
Frames(0.25f);
Console.WriteLine($"Hand-over: truck driving {level.truck.GetComponent<CarController>().enabled}, {At(level.camera)} follows {At(level.truck)}");
Frames(2.75f);
Console.WriteLine($"Three seconds after the last drop: {GameObject.Find("GameOverText").GetComponent<Text>().text}");

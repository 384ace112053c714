// Does the engine's part for a door and an orbit camera: builds them as a scene would, clicks the door open
// and shut, and drags one finger over a few frames.
using System;
using UnityEngine;

static class Program
{
	static void Main()
	{
		var door = new GameObject("Door");
		door.SetActive(false);
		door.AddComponent<Animator>();
		Wyzwalacz trigger = door.AddComponent<Wyzwalacz>();
		trigger.isTouch = true;
		door.SetActive(true);

		var target = new GameObject("Target");
		var orbit = new GameObject("Orbit Camera");
		orbit.SetActive(false);
		orbit.AddComponent<Camera>();
		CameraMoveTouchscreen move = orbit.AddComponent<CameraMoveTouchscreen>();
		move.target = target.transform;
		orbit.transform.eulerAngles = new Vector3(30, 0, 0);
		orbit.SetActive(true);
		Engine.Step(0.02f);

		Console.WriteLine("door open: " + trigger.isOpen);
		trigger.MouseDown();
		Console.WriteLine("clicked, door open: " + trigger.isOpen + ", \"open\" set: " + door.GetComponent<Animator>().GetBool("open"));
		trigger.MouseDown();
		Console.WriteLine("clicked, door open: " + trigger.isOpen + ", \"close\" set: " + door.GetComponent<Animator>().GetBool("close"));

		Console.WriteLine("camera before: position " + orbit.transform.position + ", angles " + orbit.transform.eulerAngles);
		for (int frame = 0; frame < 5; frame++)
		{
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(10, 0) } };
			Engine.Step(0.02f);
		}
		Input.touches = new Touch[0];
		Console.WriteLine("camera after five 10 px drags: position " + orbit.transform.position + ", angles " + orbit.transform.eulerAngles);
	}
}

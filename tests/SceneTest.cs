using System;
using System.Linq;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds its own scene on the engine stand-in; disposing unloads it.</summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>An inactive object, to set up and then activate as a scene loads.</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	/// <summary>The touches of a frame, each finger as x, y, dx, dy.</summary>
	protected static void Touch(TouchPhase phase, params float[] f) => Input.touches = Enumerable.Range(0, f.Length / 4)
		.Select(i => new Touch { phase = phase, position = new Vector2(f[4 * i], f[4 * i + 1]), deltaPosition = new Vector2(f[4 * i + 2], f[4 * i + 3]) }).ToArray();

	protected static void Steps(int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(deltaTime);
	}

	/// <summary>A player manager with animated cameras.</summary>
	protected static AnimationEnabler Player(int cameras)
	{
		AnimationEnabler manager = new GameObject("Player").AddComponent<AnimationEnabler>();
		manager.animatedCameras = new AnimationEvents[cameras];
		manager.compAnimator = new Animator[cameras];
		for (int i = 0; i < cameras; i++)
		{
			manager.compAnimator[i] = new GameObject("Camera " + i, typeof(AnimationEvents)).AddComponent<Animator>();
			(manager.animatedCameras[i] = manager.compAnimator[i].GetComponent<AnimationEvents>()).playerManager = manager;
		}
		return manager;
	}

	/// <summary>Delivers what physics and rendering would, such as a trigger entry.</summary>
	protected static void Send(Component c, string message) => Send(c.gameObject, message);

	protected static void Send(GameObject go, string message) => go.SendMessage(message, new Collider());

	public void Dispose()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			UnityEngine.Object.Destroy(go);
		Input.touches = new Touch[0];
		Engine.Step(0);
	}
}

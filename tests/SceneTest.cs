using System;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds its own scene on the engine stand-in; disposing unloads it.
/// </summary>
public abstract class SceneTest : IDisposable
{
	/// <summary>An inactive object with the components, to set up and then activate as a scene loads.</summary>
	protected static GameObject Make(string name, params Type[] components)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	protected static void Steps(int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
			Engine.Step(deltaTime);
	}

	public void Dispose()
	{
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			UnityEngine.Object.Destroy(go);
		Input.touches = new Touch[0];
		Engine.Step(0);
	}
}

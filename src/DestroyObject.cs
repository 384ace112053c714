using UnityEngine;
using System.Collections;

/// <summary>
/// Utility for disabling objects, destroying scripts and animators. Can disable objects on start
/// </summary>
public class DestroyObject : MonoBehaviour
{
	public float delay;
	public bool destroyOnStart = false;
	public bool destroyScriptOnStart = false;
	public GameObject target;

	/// <summary>
	/// Can be used to disable on start of the scene
	/// </summary>
	void Start()
	{
		if(destroyOnStart)
			DestroyThis();
	}

	/// <summary>
	/// Disables the target or attached gameObject with delay. Delay can be set in inspector.
	/// </summary>
	public void DestroyThis()
	{
		// The delay runs as a coroutine on this object, so this object must be active when the
		// method is called.
		StartCoroutine(DisableObject());
	}

	/// <summary>
	/// Disables the target, or this gameObject when no target is set, after the delay
	/// </summary>
	/// <returns></returns>
	IEnumerator DisableObject()
	{
		yield return new WaitForSeconds(delay);
		
		// Deactivates rather than destroys. Falls back to this object when no target is set.
		if(target)
			target.SetActive(false);
		else
			gameObject.SetActive(false);

		// Despite its name, this flag applies to every DestroyThis call and removes only this
		// component.
		if(destroyScriptOnStart)
			Destroy(this);
	}

	/// <summary>
	/// Re-enable gameObject and play animation
	/// </summary>
	public void RespawnSelectionBox()
	{
		gameObject.SetActive(true);
		// Needs an Animator with a "show" trigger.
		GetComponent<Animator>().SetTrigger("show");
	}
	
	/// <summary>
	/// Destroy gameObject
	/// </summary>
	public void Kill()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Destroy Animator component and attached script
	/// </summary>
	public void KillAnimator()
	{
		Destroy(GetComponent<Animator>());	
		Destroy(this);
	}
	
	/// <summary>
	/// Disable Animator component
	/// </summary>
	public void DisableAnimator()
	{
		GetComponent<Animator>().enabled = false;
	}

	
}

using UnityEngine;

/// <summary>
/// Play the animations on the gameObject, can be used for legacy animations
/// </summary>
public class CollisionPlay : MonoBehaviour
{
	public string animationName;
	private bool isOpen;
	
	/// <summary>
	/// Disables isOpen bool at start
	/// </summary>
	void Start()
	{
		isOpen = false;
	}

	/// <summary>
	/// Plays animation based on bool value.
	/// </summary>
	/// <param name="col"></param>
	void OnTriggerEnter(Collider col)
	{
		// Plays only on the first trigger entry, by any collider. isOpen is never reset here.
		if(!isOpen)
		{
			// Needs an Animation component that holds animationName.
			GetComponent<Animation>().Play(animationName);
			isOpen = true;
		}
	}
}

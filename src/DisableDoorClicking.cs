using UnityEngine;

/// <summary>
/// Utility used to avoid clicking on door
/// </summary>
public class DisableDoorClicking : MonoBehaviour
{
	public Wyzwalacz animationStarter;

	/// <summary>
	/// Enables trigger method when animation is playing
	/// </summary>
	public void EnableClickingStart()
	{
		// Re-enables clicking only while animationStarter is not open.
		if(!animationStarter.isOpen)
			animationStarter.clickable = true;
	}

	/// <summary>
	/// Enable trigger method when animation reverse is playing
	/// </summary>
	public void EnableClickingEnd()
	{
		// Re-enables clicking only while animationStarter is open.
		if(animationStarter.isOpen)
			animationStarter.clickable = true;
	}
}

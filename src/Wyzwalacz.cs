using UnityEngine;

/// <summary>
/// Plays "open"/"close" Animator triggers on this object or on otherObject, from a click, a trigger
/// enter or an animation event, and records the resulting open state.
/// </summary>
public class Wyzwalacz : MonoBehaviour {

	//Dzisable object to work on part of another object/takes a do not work if the other object is closed
	public bool disableForAnimation;


	//IsOpen only touch disable if diactive false 
	public bool isOpen;

	//IsTouch will activate animation open or close on click
	public bool isTouch;

	//IsCollider will activate animation open on object enter trigger, only once
	public bool isCollider;

	//isObenAnim == false wyzwalacz can be activated from anim events
	bool isOpenAnim;

	//this object
	public GameObject walkObject;

	//to work also with this object only for animation if set up on another object
	[Header("Options")]

	//when true the animation of the other object is played
	public bool otherObjectAnimation;

	//object to open/close
	public GameObject otherObject;

	//set up for object to open/close
	public WyzwalaczOption otherObjectWyzwalacz;
	public enum WyzwalaczOption
	{
		Wyzwalacz,
		Wyzwalacz_oth_Obj_state
	}

	//can click/ disable for animation
	public bool clickable = true;

	//open state of otherObject, kept on the component that otherObjectWyzwalacz names
	bool otherIsOpen
	{
		get
		{
			if (otherObjectWyzwalacz == WyzwalaczOption.Wyzwalacz)
				return otherObject.GetComponent<Wyzwalacz> ().isOpen;
			return otherObject.GetComponent<Wyzwalacz_othObj_state> ().isOpen;
		}
		set
		{
			if (otherObjectWyzwalacz == WyzwalaczOption.Wyzwalacz)
				otherObject.GetComponent<Wyzwalacz> ().isOpen = value;
			else
				otherObject.GetComponent<Wyzwalacz_othObj_state> ().isOpen = value;
		}
	}

	//if this object use isTouch to open his own anim or slected object's anim
	public void MouseDown()
	{
	    if (!isTouch)
        {
	        return;
        }
			
		// Once clickable is cleared nothing in this class sets it back, so later clicks are
		// ignored until other code re-enables it.
		if (disableForAnimation)
		{
			if (!clickable)
			{
				return;
			}
			clickable = false;
		}

		if (!otherObjectAnimation)
		{
			if (!isOpen)
			{
				GetComponent<Animator> ().SetTrigger ("open");
				isOpen = true;
			}
			else
			{
				GetComponent<Animator> ().SetTrigger ("close");
				isOpen = false;
			}
		}
		else
		{
			if (!otherIsOpen)
			{
				otherObject.GetComponent<Animator> ().SetTrigger ("open");
				otherIsOpen = true;
			}
			else
			{
				otherObject.GetComponent<Animator> ().SetTrigger ("close");
				otherIsOpen = false;
			}
		}
	}

	//oppens this or other object animation on trigger once
	private void OnTriggerEnter(Collider col)
	{
		// Triggers are ignored while walkObject is inactive.
		if (!walkObject.activeSelf)
		{
			return;
		}
		if (!isCollider)
		{
			return;
		}
		if (otherObjectAnimation)
		{
			// Picks which component on otherObject holds the open flag that is checked and set.
			if (otherObjectWyzwalacz == WyzwalaczOption.Wyzwalacz_oth_Obj_state)
			{
				// Only opens, never closes, so repeated entries after the first have no effect.
				if (!otherObject.GetComponent<Wyzwalacz_othObj_state> ().isOpen)
				{
					otherObject.GetComponent<Animator> ().SetTrigger ("open");
					otherObject.GetComponent<Wyzwalacz_othObj_state> ().isOpen = true;
				}
			}
			else
			{
				if (!otherObject.GetComponent<Wyzwalacz> ().isOpen)
				{
					otherObject.GetComponent<Animator> ().SetTrigger ("open");
					otherObject.GetComponent<Wyzwalacz> ().isOpen = true;
				}
			}
		}
		else
		{
			if (!isOpen)
			{
				GetComponent<Animator> ().SetTrigger ("open");
				isOpen = true;
			}
		}
	}
		
	//oppens other obbject or this object with wyzwalacz from event animation
	public void OpenFromAnim()
	{
		// Runs once: after one successful open, later animation events do nothing.
		if (isOpenAnim)
		{
			return;
		}

		if (!otherObjectAnimation)
		{
			if (isOpen)
			{
				return;
			}
			GetComponent<Animator> ().SetTrigger ("open");
			isOpen = true;
		}
		else
		{
			if (otherIsOpen)
			{
				return;
			}
			otherObject.GetComponent<Animator> ().SetTrigger ("open");
			otherIsOpen = true;
		}
		// Not set when the early return for an already open target is taken, so a later call can
		// still open it.
		isOpenAnim = true;
	}
}

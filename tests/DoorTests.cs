/*
 * Tests for a door component that tracks open state and sets "open" and "close" Animator bools,
 * either on the door itself or on another object whose state sits on the component an option
 * names. The tests cover clicks, trigger entry, opening from animation events, and ignoring clicks
 * during animation. They also check a separate component that plays an animation on trigger entry.
 * Helpers fill in every field on inactive objects and activate them last.
 */
using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
	/// <summary>
	/// Builds the door from an inactive object so all fields are set before activation turns it on.
	/// otherObjectAnimation is true only when an other object is given.
	/// </summary>
	static Wyzwalacz Door(GameObject other = null, Wyzwalacz.WyzwalaczOption option = 0)
	{
		GameObject door = Make("Door", typeof(Animator), typeof(Wyzwalacz));
		Wyzwalacz w = door.GetComponent<Wyzwalacz>();
		w.isTouch = w.isCollider = true;
		// The door is its own walkObject, so the walker is active once the door is activated.
		w.walkObject = door;
		w.otherObject = other;
		w.otherObjectAnimation = other != null;
		w.otherObjectWyzwalacz = option;
		door.SetActive(true);
		return w;
	}

	/// <summary>
	/// Reads an Animator bool, such as "open" or "close".
	/// </summary>
	static bool Set(GameObject go, string trigger) => go.GetComponent<Animator>().GetBool(trigger);

	/// <summary>An other object holding its open state on the component that option names.</summary>
	static GameObject Leaf(Wyzwalacz.WyzwalaczOption option) => Make("Leaf", typeof(Animator), option == 0 ? typeof(Wyzwalacz) : typeof(Wyzwalacz_othObj_state));

	/// <summary>
	/// Reads isOpen from a Wyzwalacz if the object has one, otherwise from a
	/// Wyzwalacz_othObj_state, matching the component Leaf added.
	/// </summary>
	static bool Open(GameObject go) => go.GetComponent<Wyzwalacz>()?.isOpen ?? go.GetComponent<Wyzwalacz_othObj_state>().isOpen;

	[Fact]
	public void ClickOpensAndClosesTheDoor()
	{
		Wyzwalacz w = Door();
		// With isTouch off, the click must leave the door closed.
		w.isTouch = false;
		w.MouseDown();
		Assert.False(w.isOpen);
		w.isTouch = true;
		w.MouseDown();
		Assert.True(Set(w.gameObject, "open") && w.isOpen);
		// A second click closes the door and sets "close".
		w.MouseDown();
		Assert.True(Set(w.gameObject, "close"));
		Assert.False(w.isOpen);
	}

	[Theory]
	[InlineData(Wyzwalacz.WyzwalaczOption.Wyzwalacz)]
	[InlineData(Wyzwalacz.WyzwalaczOption.Wyzwalacz_oth_Obj_state)]
	public void ClickOnOtherObjectUsesItsAnimatorAndState(Wyzwalacz.WyzwalaczOption option)
	{
		GameObject other = Leaf(option);
		Wyzwalacz w = Door(other, option);
		w.MouseDown();
		Assert.True(Set(other, "open") && Open(other));
		// The door's own Animator and state stay untouched, because everything is routed to the
		// other object.
		Assert.False(Set(w.gameObject, "open") || w.isOpen);
		w.MouseDown();
		Assert.True(Set(other, "close"));
		Assert.False(Open(other));
	}

	[Fact]
	public void DisableForAnimationIgnoresClicksUntilTheAnimationReenablesThem()
	{
		Wyzwalacz w = Door();
		w.disableForAnimation = true;
		DisableDoorClicking events = w.gameObject.AddComponent<DisableDoorClicking>();
		events.animationStarter = w;
		w.MouseDown();
		// With disableForAnimation set, this second click is ignored, so the door stays open.
		w.MouseDown();
		Assert.True(w.isOpen);

		events.EnableClickingStart();
		Assert.False(w.clickable);
		// Once clicking is enabled again, the next click closes the door.
		events.EnableClickingEnd();
		w.MouseDown();
		Assert.False(w.isOpen);

		// After the closing click, EnableClickingEnd alone leaves clicking off, and
		// EnableClickingStart then turns it on.
		events.EnableClickingEnd();
		Assert.False(w.clickable);
		events.EnableClickingStart();
		Assert.True(w.clickable);
	}

	[Theory]
	[InlineData(false, Wyzwalacz.WyzwalaczOption.Wyzwalacz)]
	[InlineData(true, Wyzwalacz.WyzwalaczOption.Wyzwalacz)]
	[InlineData(true, Wyzwalacz.WyzwalaczOption.Wyzwalacz_oth_Obj_state)]
	public void TriggerEntryOpensOnce(bool onOther, Wyzwalacz.WyzwalaczOption option)
	{
		// A leaf is built even when onOther is false, but it is then not attached, and the door
		// itself is the one checked.
		GameObject other = Leaf(option);
		Wyzwalacz w = Door(onOther ? other : null, option);
		GameObject opened = onOther ? other : w.gameObject;
		Send(w, "OnTriggerEnter");
		Assert.True(Set(opened, "open") && Open(opened));

		Send(w, "OnTriggerEnter");
		// A repeated trigger entry must not close the door it opened.
		Assert.False(Set(opened, "close"));
	}

	[Fact]
	public void TriggerDoesNothingWhileWalkObjectIsInactive()
	{
		Wyzwalacz w = Door();
		// Make leaves this Player inactive, so the trigger entry is ignored.
		w.walkObject = Make("Player");
		Send(w, "OnTriggerEnter");
		Assert.False(w.isOpen);
	}

	[Fact]
	public void AnimationEventOpensOnceAndLeavesAnOpenDoor()
	{
		Wyzwalacz w = Door();
		GameObject cam = Make("Camera", typeof(AnimationEvents));
		// openDoors takes an index into doorsToOpen, so entry 0 only fills a slot and 1 picks the
		// door.
		cam.GetComponent<AnimationEvents>().doorsToOpen = new[] { Make("Unused"), w.gameObject };
		cam.SetActive(true);

		cam.GetComponent<AnimationEvents>().openDoors(1);
		Assert.True(w.isOpen && Set(w.gameObject, "open"));
		w.MouseDown();
		// After a click closed the door, a second openDoors call does not reopen it.
		cam.GetComponent<AnimationEvents>().openDoors(1);
		Assert.False(w.isOpen);

		GameObject other = Leaf(0);
		other.GetComponent<Wyzwalacz>().isOpen = true;
		Wyzwalacz second = Door(other);
		// The other object already reads open, so OpenFromAnim sets no "open" bool; once its state
		// is cleared, it does.
		second.OpenFromAnim();
		Assert.False(Set(other, "open"));
		other.GetComponent<Wyzwalacz>().isOpen = false;
		second.OpenFromAnim();
		Assert.True(Set(other, "open") && Open(other));
	}

	[Fact]
	public void CollisionPlayPlaysOnTheFirstEntryOnly()
	{
		GameObject go = Make("Gate", typeof(Animation), typeof(CollisionPlay));
		go.GetComponent<CollisionPlay>().animationName = "lift";
		go.SetActive(true);
		Engine.Step(0.1f);
		Send(go, "OnTriggerEnter");
		Assert.True(go.GetComponent<Animation>().IsPlaying("lift"));
		go.GetComponent<Animation>().Play("idle");
		// The second entry leaves "idle" playing, so "lift" plays on the first entry only.
		Send(go, "OnTriggerEnter");
		Assert.True(go.GetComponent<Animation>().IsPlaying("idle"));
	}
}

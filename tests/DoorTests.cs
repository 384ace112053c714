using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
	static Wyzwalacz Door(GameObject other = null)
	{
		GameObject door = Make("Door", typeof(Animator), typeof(Wyzwalacz));
		Wyzwalacz w = door.GetComponent<Wyzwalacz>();
		w.isTouch = w.isCollider = true;
		w.walkObject = door;
		w.otherObject = other;
		w.otherObjectAnimation = other != null;
		door.SetActive(true);
		return w;
	}

	static bool Set(GameObject go, string trigger) => go.GetComponent<Animator>().GetBool(trigger);

	[Fact]
	public void ClickOpensAndClosesTheDoor()
	{
		Wyzwalacz w = Door();
		w.isTouch = false;
		w.MouseDown();
		Assert.False(w.isOpen);
		w.isTouch = true;
		w.MouseDown();
		Assert.True(Set(w.gameObject, "open") && w.isOpen);
		w.MouseDown();
		Assert.True(Set(w.gameObject, "close"));
		Assert.False(w.isOpen);
	}

	[Fact]
	public void ClickOnOtherObjectUsesItsAnimatorAndState()
	{
		GameObject other = Make("Leaf", typeof(Animator), typeof(Wyzwalacz_othObj_state));
		Wyzwalacz w = Door(other);
		w.MouseDown();
		Assert.True(Set(other, "open") && other.GetComponent<Wyzwalacz_othObj_state>().isOpen);
		Assert.False(Set(w.gameObject, "open") || w.isOpen);
		w.MouseDown();
		Assert.True(Set(other, "close"));
		Assert.False(other.GetComponent<Wyzwalacz_othObj_state>().isOpen);
	}

	[Fact]
	public void DisableForAnimationIgnoresClicksUntilTheAnimationReenablesThem()
	{
		Wyzwalacz w = Door();
		w.disableForAnimation = true;
		DisableDoorClicking events = w.gameObject.AddComponent<DisableDoorClicking>();
		events.animationStarter = w;
		w.MouseDown();
		w.MouseDown();
		Assert.True(w.isOpen);

		events.EnableClickingStart();
		Assert.False(w.clickable);
		events.EnableClickingEnd();
		w.MouseDown();
		Assert.False(w.isOpen);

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
		GameObject other = Make("Leaf", typeof(Animator), typeof(Wyzwalacz), typeof(Wyzwalacz_othObj_state));
		other.SetActive(true);
		Wyzwalacz w = Door(onOther ? other : null);
		w.otherObjectWyzwalacz = option;
		GameObject opened = onOther ? other : w.gameObject;
		Send(w, "OnTriggerEnter");
		Assert.True(Set(opened, "open"));
		Assert.True(option == Wyzwalacz.WyzwalaczOption.Wyzwalacz
			? opened.GetComponent<Wyzwalacz>().isOpen : other.GetComponent<Wyzwalacz_othObj_state>().isOpen);

		Send(w, "OnTriggerEnter");
		Assert.False(Set(opened, "close"));
	}

	[Fact]
	public void TriggerDoesNothingWhileWalkObjectIsInactive()
	{
		Wyzwalacz w = Door();
		w.walkObject = Make("Player");
		Send(w, "OnTriggerEnter");
		Assert.False(w.isOpen);
	}

	[Fact]
	public void AnimationEventOpensOnceAndLeavesAnOpenDoor()
	{
		Wyzwalacz w = Door();
		GameObject cam = Make("Camera", typeof(AnimationEvents));
		cam.GetComponent<AnimationEvents>().doorsToOpen = new[] { Make("Unused"), w.gameObject };
		cam.SetActive(true);

		cam.GetComponent<AnimationEvents>().openDoors(1);
		Assert.True(w.isOpen && Set(w.gameObject, "open"));
		w.MouseDown();
		cam.GetComponent<AnimationEvents>().openDoors(1);
		Assert.False(w.isOpen);

		GameObject other = Make("Leaf", typeof(Animator), typeof(Wyzwalacz_othObj_state));
		other.GetComponent<Wyzwalacz_othObj_state>().isOpen = true;
		Wyzwalacz second = Door(other);
		second.OpenFromAnim();
		Assert.False(Set(other, "open"));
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
		Send(go, "OnTriggerEnter");
		Assert.True(go.GetComponent<Animation>().IsPlaying("idle"));
	}
}

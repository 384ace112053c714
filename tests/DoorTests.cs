using UnityEngine;
using Xunit;

public class DoorTests : SceneTest
{
	[Fact]
	public void ClickOpensAndClosesTheDoor()
	{
		GameObject door = Make("Door", typeof(Animator), typeof(Wyzwalacz));
		Wyzwalacz w = door.GetComponent<Wyzwalacz>();
		w.isTouch = true;
		door.SetActive(true);

		w.MouseDown();
		Assert.True(door.GetComponent<Animator>().GetBool("open"));
		Assert.True(w.isOpen);
		w.MouseDown();
		Assert.True(door.GetComponent<Animator>().GetBool("close"));
		Assert.False(w.isOpen);
	}
}

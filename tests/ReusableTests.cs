using UnityEngine;
using Xunit;

public class ReusableTests : Launch {
	class Thing : Singleton<Thing> {
	}

	class Other : Singleton<Other> {
	}

	[Fact]
	public void SimpleControllerMovesAlongItsFacingAndStaysWhenTheAxesAreZero() {
		var player = new GameObject("player");
		player.AddComponent<CharacterController>();
		player.AddComponent<SimpleController>();
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		Input.SetAxis("Vertical", 1);
		PlayerLoop.Frame(0.5f);
		Assert.Equal(3, player.transform.position.x, 3);
		Assert.Equal(0, player.transform.position.z, 3);
		Input.SetAxis("Vertical", 0);
		PlayerLoop.Frame(0.5f);
		Assert.Equal(3, player.transform.position.x, 3);
	}

	[Fact]
	public void SingletonKeepsTheFirstAndDestroysASecond() {
		Thing first = new GameObject("a").AddComponent<Thing>();
		Assert.Same(first, Thing.Instance);
		GameObject second = new GameObject("b");
		second.AddComponent<Thing>();
		Assert.False(second.live);
		Assert.Same(first, Thing.Instance);
		Assert.Equal("Other", Other.Instance.gameObject.name);
	}
}

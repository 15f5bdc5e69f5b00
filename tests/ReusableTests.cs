/*
 * Tests SimpleController movement and the Singleton<T> base, using bare GameObjects stepped by
 * PlayerLoop.Frame.
 */
using UnityEngine;
using Xunit;

public class ReusableTests : Launch {
	class Thing : Singleton<Thing> {
	}

	class Other : Singleton<Other> {
	}

	class Late : Singleton<Late> {
	}

	/// <summary>Reads Late.Instance in its Awake, which may run before Late's own.</summary>
	class Reader : MonoBehaviour {
		/// <summary>
		/// Reads Late.Instance here, as the surrounding summary explains.
		/// </summary>
		void Awake() => _ = Late.Instance;
	}

	[Fact]
	public void SimpleControllerMovesAlongItsFacingAndStaysWhenTheAxesAreZero() {
		var player = new GameObject("player");
		player.AddComponent<CharacterController>();
		player.AddComponent<SimpleController>();
		player.transform.rotation = Quaternion.Euler(0, 90, 0);
		// Facing 90 degrees about y, a full forward axis for 0.5 seconds moves 3 units along x.
		// Zeroing the axis leaves the position unchanged.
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
		// Other has no object yet, so reading Instance yields one on an object named "Other".
		Assert.Equal("Other", Other.Instance.gameObject.name);
		// The copy's Reader reads Late.Instance before Late's Awake runs. The copy must still stay
		// live, with its Late as the instance.
		var prefab = new GameObject("prefab") { isPrefab = true };
		prefab.AddComponent<Reader>();
		prefab.AddComponent<Late>();
		GameObject copy = Object.Instantiate(prefab);
		Assert.True(copy.live);
		Assert.Same(copy.GetComponent<Late>(), Late.Instance);
	}
}

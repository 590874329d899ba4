using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the host's own layout and commands. The scripts share static state, so
/// the tests of this class run one at a time, each on a freshly loaded level.
/// </summary>
public class GameTests {
	Host host = new Host ();

	string Play (params string[] lines) {
		return string.Join ("\n", lines.Select (host.Run));
	}
	GameObject Find (string name) {
		return host.objects [name];
	}
	CharacterControllerScript Cat {
		get { return Find ("Cat").GetComponent<CharacterControllerScript> (); }
	}
	Vector2 Velocity (string name) {
		return Find (name).GetComponent<Rigidbody2D> ().velocity;
	}

	[Fact]
	public void WalksByTheTouchArrows () {
		Play ("wait 0.02", "move 1", "wait 0.02");
		Assert.Equal (10f, Velocity ("Cat").x);
		Assert.Equal (1f, Find ("Cat").GetComponent<Animator> ().GetFloat ("Speed"));
		Play ("move -0.5", "wait 0.02");
		Assert.Equal (-5f, Velocity ("Cat").x);
		Assert.Equal (-1f, Find ("Cat").transform.localScale.x);
		Assert.Equal (0.5f, Find ("Cat").GetComponent<Animator> ().GetFloat ("Speed"));
	}
}

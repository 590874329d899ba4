/*
 * Drives whole levels through the host's text commands and checks the game's rules by reading the
 * reply lines and the live objects. Each test gets its own Host from the field initializer, which
 * resets time scale and saved prefs and loads Level1 before the test constructor runs. Helpers
 * look objects up in host.objects each time, because every level load replaces that dictionary, so
 * Cat always gives the current level's script. Play joins the reply lines with newlines, so
 * Contains checks can match an event reported after any of the commands.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Plays the game through the host's own layout and commands. The scripts share static state, so
/// the tests of this class run one at a time, each on a freshly loaded level.
/// </summary>
public class GameTests {
	Host host = new Host ();

	/// <summary>
	/// Runs after the Host has already loaded Level1, since field initializers run before the
	/// constructor body.
	/// </summary>
	public GameTests () {
		// As in a new game process: no level start counted yet towards the next ad.
		typeof (CharacterControllerScript).GetField ("levelStarts", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, 0);
	}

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
		// The first wait runs Start on every object before the cat is steered. Move 1 gives
		// velocity x 10 and move -0.5 gives -5, so speed is ten times the input; the animator's
		// Speed is the input's size, and a negative move flips localScale.x to -1.
		Play ("wait 0.02", "move 1", "wait 0.02");
		Assert.Equal (10f, Velocity ("Cat").x);
		Assert.Equal (1f, Find ("Cat").GetComponent<Animator> ().GetFloat ("Speed"));
		Play ("move -0.5", "wait 0.02");
		Assert.Equal (-5f, Velocity ("Cat").x);
		Assert.Equal (-1f, Find ("Cat").transform.localScale.x);
		Assert.Equal (0.5f, Find ("Cat").GetComponent<Animator> ().GetFloat ("Speed"));
	}
	[Fact]
	public void WalkingInTheAirIsIgnored () {
		// Ground's box tops out at y -0.5, so lifting the cat to y 5 leaves it off the ground and
		// the move is ignored.
		Play ("wait 0.02", "put Cat 0 5", "move 1", "wait 0.02");
		Assert.Equal (0f, Velocity ("Cat").x);
	}

	[Fact]
	public void JumpsByButtonAndKey () {
		// The button jump sets y velocity 40 at once. The key only acts on the next frame and adds
		// another 40, reaching 80 because nothing in the stub pulls the cat back down.
		Assert.Contains ("sound TJumpAudio", Play ("wait 0.02", "jump"));
		Assert.Equal (40f, Velocity ("Cat").y);
		Play ("up", "wait 0.02");
		Assert.Equal (80f, Velocity ("Cat").y);
	}

	[Fact]
	public void JumpInTheAirDoesNothing () {
		Assert.DoesNotContain ("sound", Play ("put Cat 0 5", "wait 0.02", "jump", "up", "wait 0.02"));
		Assert.Equal (0f, Velocity ("Cat").y);
	}

	[Fact]
	public void HealthDrainsAndTheLevelRestarts () {
		// 'wait 1' is 50 frames and drains HP from 100 to 93, and the bar's x scale follows HP /
		// 100. After 14 s in total the cat is the same one; by 14.2 s the level has reloaded.
		Play ("wait 1");
		Assert.Equal (93f, Cat.HP, 0.01f);
		Assert.Equal (0.93f, Find ("TImage").transform.localScale.x, 0.01f);
		CharacterControllerScript first = Cat;
		Play ("wait 13");
		Assert.Same (first, Cat);
		Play ("wait 0.2");
		Assert.NotSame (first, Cat);
		Assert.True (Cat.HP > 99);
		// A drain of more than one point a frame steps over HP 1 and must still restart.
		first = Cat;
		first.HPspeed = 20;
		// Milk refills HP before the faster drain starts.
		Play ("hit Cat Milk", "wait 1");
		Assert.NotSame (first, Cat);
	}

	[Fact]
	public void FootstepsPlayWhileWalkingOnTheGround () {
		AudioSource steps = Find ("Cat").GetComponent<AudioSource> ();
		Play ("move -1", "wait 0.02");
		Assert.True (steps.isPlaying);
		Play ("move 0", "wait 0.02");
		Assert.False (steps.isPlaying);
		Play ("move 1", "put Cat 0 5", "wait 0.02");
		Assert.False (steps.isPlaying);
	}

	[Fact]
	public void PickupsAndHazards () {
		// Milk sets HP to 100 and hides itself, and a meteor destroys the cat at once. The wait
		// lets the level reload before Boch is tried. After Boch the cat lasts three frames and is
		// gone by six.
		Assert.Contains ("sound TMilk", Play ("wait 1", "hit Cat Milk"));
		Assert.Equal (100f, Cat.HP);
		Assert.False (Find ("Milk").activeSelf);
		Assert.Contains ("sound M", Play ("hit Cat Meteor"));
		Assert.False (Find ("Cat"));
		Play ("wait 1");
		Assert.Contains ("sound TDie", Play ("hit Cat Boch", "wait 0.06"));
		Assert.True (Find ("Cat"));
		Play ("wait 0.06");
		Assert.False (Find ("Cat"));
	}

	[Fact]
	public void ReachingTheGoalWins () {
		// Twin reaching Milk2 wins. After a restart, touching Milk2 again stops the cat, holds HP
		// near 100 and leaves only SoundOFF and Winner shown.
		Play ("hit Twin Milk2");
		Assert.True (Find ("Winner").activeSelf);
		string line = Play ("click Restart", "wait 0.02", "move 1", "hit Cat Milk2", "wait 1");
		Assert.EndsWith ("time 1 | shown SoundOFF Winner", line);
		Assert.Contains ("sound TMilk", line);
		Assert.Equal (0f, Velocity ("Cat").x);
		Assert.Equal (100f, Cat.HP, 0.2f);
	}

	[Fact]
	public void EveryEighthLevelStartShowsAnAd () {
		Play ("wait 0.02");
		// Restarts 2 to 7 show no ad. The eighth pauses time with InMenu shown.
		for (int start = 2; start < 8; start++)
			Assert.DoesNotContain ("ad shown", Play ("click Restart", "wait 0.02"));
		Assert.EndsWith ("time 0 | shown SoundOFF InMenu | ad shown", Play ("click Restart", "wait 0.02"));
	}

	[Fact]
	public void DogWalksTurnsAndCatchesTheCat () {
		Play ("wait 0.02");
		Assert.Equal (10f, Velocity ("Dog").x);
		Play ("hit Dog Back", "wait 0.02");
		Assert.Equal (-10f, Velocity ("Dog").x);
		Assert.Equal (-1f, Find ("Dog").transform.localScale.x);
		// The dog removes the cat, shows Woof and is destroyed itself.
		Assert.Contains ("cat gone | time 1 | shown TLeft TRight TJump TImage TPause SoundOFF Woof | sound TDog", Play ("hit Dog Cat"));
		Assert.False (Find ("Dog"));
	}

	[Fact]
	public void SawSpinsSlidesAndStaysAfterTheCat () {
		Play ("wait 0.2");
		// Ten frames turn the saw 10 degrees.
		Assert.Equal (10f, Find ("Saw").transform.eulerAngles.z);
		Play ("hit Saw Back", "wait 0.02");
		Assert.Equal (-10f, Velocity ("Saw").x);
		// Unlike the dog, the saw stays after catching the cat and stops moving.
		Assert.Contains ("cat gone | time 1 | shown TLeft TRight TJump TImage TPause SoundOFF Censured | sound TSaw", Play ("hit Saw Cat", "wait 0.02"));
		Assert.True (Find ("Saw"));
		Assert.Equal (0f, Velocity ("Saw").x);
	}

	[Fact]
	public void CloudDriftsUntilBack () {
		Play ("wait 0.02");
		Assert.Equal (-1f, Velocity ("Cloud").x);
		Play ("hit Cloud Back");
		Assert.False (Find ("Cloud"));
	}

	[Fact]
	public void MeteorGoesOnTouchingTheCat () {
		Play ("hit Meteor Cat");
		Assert.False (Find ("Meteor"));
	}

	[Fact]
	public void LevelReloadsWhenTheCatIsGone () {
		Play ("hit Cat Meteor", "wait 0.66");
		Assert.False (Find ("Cat"));
		Play ("wait 0.06");
		Assert.True (Find ("Cat"));
	}

	[Fact]
	public void MountainsAndBackgroundsMoveAgainstTheCamera () {
		// Moving the camera 2 to the right puts Mountains at x -2 and moves Far by -0.08 and Near
		// by -0.04 in one frame.
		Play ("wait 0.02", "put Camera 2 0", "wait 0.02");
		Assert.Equal ("(-2, 0, 0)", Find ("Mountains").transform.position.ToString ());
		Assert.Equal (-0.08f, Find ("Far").transform.position.x, 0.001f);
		Assert.Equal (-0.04f, Find ("Near").transform.position.x, 0.001f);
	}

	[Fact]
	public void ScoreShowsTheScore () {
		Play ("wait 0.02");
		Assert.Equal ("Score: 0", Find ("Score").GetComponent<UnityEngine.UI.Text> ().text);
		// Score is static, so the text changes on the next frame without touching the object.
		Score.score = 3;
		Play ("wait 0.02");
		Assert.Equal ("Score: 3", Find ("Score").GetComponent<UnityEngine.UI.Text> ().text);
	}

	[Fact]
	public void SoundTurnsOnAndOff () {
		Assert.EndsWith ("shown TLeft TRight TJump TImage TPause SoundOn", Play ("click Sound", "wait 0.02"));
		// The choice is saved as Music 1 or 0 and mirrored in AudioListener.pause.
		Assert.Equal (1, PlayerPrefs.GetInt ("Music"));
		Assert.False (AudioListener.pause);
		Assert.EndsWith ("shown TLeft TRight TJump TImage TPause SoundOFF", Play ("click SoundOff", "wait 0.02"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Music"));
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void MusicNeverSetIsSoundOff () {
		// The new Host wiped PlayerPrefs, so no Music value counts as sound off.
		AudioListener.pause = false;
		Play ("wait 0.02");
		Assert.True (AudioListener.pause);
	}

	[Fact]
	public void PausesAndResumes () {
		// Pause stops time and hides the touch buttons. Resume brings them back with time 1.
		Assert.EndsWith ("time 0 | shown SoundOn SoundOFF InMenu", Play ("click Pause"));
		Assert.EndsWith ("time 1 | shown TLeft TRight TJump TImage TPause SoundOn SoundOFF", Play ("click Resume"));
		Assert.EndsWith ("time 0 | shown SoundOFF InMenu", Play ("click Jump", "wait 0.02"));
	}

	[Fact]
	public void RestartsStartsAnewQuitsAndAsksForTheFullVersion () {
		CharacterControllerScript first = Cat;
		// Level4's button loads Level5, and Restart reloads the active level with a fresh cat.
		Assert.Contains ("Level5 | HP 100 bar 1 | cat velocity (0, 0) facing right | time 1", Play ("click Level4", "click Pause", "click Restart"));
		Assert.NotSame (first, Cat);
		Assert.StartsWith ("Level1", Play ("click NewGame"));
		Assert.EndsWith ("details?id=com.examplestudio.game", Play ("click Full"));
		Assert.EndsWith ("quit", Play ("click Exit"));
		Assert.True (host.quit);
	}

	[Fact]
	public void LevelsLeadOnAndSaveCheckpoints () {
		Assert.StartsWith ("Level2", Play ("click Meow"));
		Assert.Equal (2, PlayerPrefs.GetInt ("LoadCat"));
		for (int level = 2; level < 30; level++) {
			Assert.StartsWith ("Level" + (level + 1) + " ", Play ("click Level" + level));
			// The checkpoint after Level n is n + n % 2: Level3 saves 4, Level4 also saves 4.
			// ResumeGame later loads that level.
			Assert.Equal (level + level % 2, PlayerPrefs.GetInt ("LoadCat"));
		}
		Assert.StartsWith ("Level1 ", Play ("click Level1"));
		Play ("click Level3", "click NewGame");
		Assert.StartsWith ("Level4", Play ("click ResumeGame"));
	}

	[Fact]
	public void ResumeGameWithNoCheckpointLoadsNothing () {
		CharacterControllerScript first = Cat;
		// With no LoadCat saved, ResumeGame keeps the current level and its cat.
		Play ("click ResumeGame");
		Assert.Same (first, Cat);
	}
}

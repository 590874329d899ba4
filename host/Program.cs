// The start: does the engine's part. It builds each level's objects from the game's scripts, runs
// the frames and turns typed lines into touches, keys and contacts. One layout serves every level.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host {
	/// <summary>
	/// Every object of the current level by name. Build clears and refills it on each load, so a
	/// reference kept from before a reload points at a destroyed object.
	/// </summary>
	public Dictionary<string, GameObject> objects = new Dictionary<string, GameObject> ();
	/// <summary>
	/// Set by Run once the game has called Application.Quit; Main then stops reading.
	/// </summary>
	public bool quit;
	/// <summary>
	/// The UI objects the scripts switch; the first seven are shown when a level starts.
	/// </summary>
	static string[] ui = { "TLeft", "TRight", "TJump", "TImage", "TPause", "SoundOn", "SoundOFF", "Winner", "Woof", "Censured", "InMenu" };
	/// <summary>
	/// The object each GameObject field gets where the field is not named as the object.
	/// </summary>
	static Dictionary<string, string> fieldObjects = new Dictionary<string, string> {
		{ "obj", "Cat" }, { "mount", "Mountains" }, { "ButRight", "TRight" }, { "ButLeft", "TLeft" },
		{ "ButJump", "TJump" }, { "ButPause", "TPause" }, { "ButImage", "TImage" }, { "ButInmenu", "InMenu" }
	};
	/// <summary>
	/// The ad count at the last reply. Run compares Advertisement.shown with it so that each new ad
	/// is reported once.
	/// </summary>
	int ads = Advertisement.shown;

	static void Main () {
		Host host = new Host ();
		string line;
		// One reply line for each input line, until input ends or the game quits.
		while (!host.quit && (line = Console.ReadLine ()) != null)
			Console.WriteLine (host.Run (line));
	}

	public Host () {
		// Makes float.Parse and the printed numbers use a dot whatever the machine's culture.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// Engine statics outlive a Host, so a level left paused or prefs saved by an earlier Host
		// would carry over without these resets.
		Time.timeScale = 1;
		PlayerPrefs.DeleteAll ();
		// Level1 to Level30 have build indexes 0 to 29. Because sceneLoaded is Build, this load
		// and each later one build the level's objects at once.
		SceneManager.scenesInBuild = Enumerable.Range (1, 30).Select (i => "Level" + i).ToArray ();
		SceneManager.sceneLoaded = Build;
		SceneManager.LoadScene ("Level1");
	}

	void Build (Scene scene) {
		objects.Clear ();
		foreach (string name in ui)
			Make (name).SetActive (Array.IndexOf (ui, name) < 7);
		// Ground is the only object on layer 8, the layer the cat's whatIsGround mask selects. Its
		// 200 by 1 box centred at y -1 reaches up to y -0.5.
		Make ("Ground", "Untagged", 0, -1).layer = 8;
		objects ["Ground"].GetComponent<Collider2D> ().size = new Vector2 (200, 1);
		Make ("Cat", "Player");
		Make ("Milk", "Milk", 3);
		Make ("Milk2", "Milk2", 40);
		Make ("Boch", "Boch", 20);
		Make ("Back", "Back", -20);
		Make ("Dog", "TDog", 10);
		Make ("Saw", "TSaw", 15);
		Make ("Meteor", "M", 5, 6);
		Make ("Cloud", "Untagged", 0, 8);
		Make ("Twin", "Untagged", 38);
		Make ("Camera", "MainCamera", 0, 0, -10).AddComponent<Camera> ();
		Make ("Far", "Untagged", 0, 0, -2);
		Make ("Near", "Untagged", 0, 0, -1);
		Make ("Mountains");
		Make ("Score").AddComponent<Text> ();
		Make ("Menu");
		Make ("ObjCheck");
		objects ["TImage"].AddComponent<Image> ();
		foreach (string name in new[] { "Cat", "Dog", "Saw", "Cloud" })
			objects [name].AddComponent<Rigidbody2D> ();
		objects ["Cat"].AddComponent<Animator> ();
		objects ["Cat"].AddComponent<AudioSource> ();
		CharacterControllerScript cat = Add<CharacterControllerScript> ("Cat");
		// The ground test is made from the cat's own position.
		cat.groundCheck = cat.transform;
		cat.whatIsGround = 1 << 8;
		cat.img = objects ["TImage"].GetComponent<Image> ();
		Add<ADog> ("Dog");
		Add<ASaw> ("Saw");
		Add<MeteorController> ("Meteor");
		Add<Cloud2> ("Cloud");
		Add<Twin> ("Twin");
		Add<Parallaxing> ("Camera").backgrounds = new[] { objects ["Far"].transform, objects ["Near"].transform };
		Add<Mountans> ("Camera");
		Add<Score> ("Score");
		Add<InMenu> ("Menu");
		Add<Pause> ("Menu");
		Add<ObjCheck> ("ObjCheck");
	}

	GameObject Make (string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0) {
		GameObject o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, y, z);
		// Every object gets a collider so that 'hit' can pass one and OverlapCircle can find it.
		o.AddComponent<Collider2D> ();
		return objects [name] = o;
	}

	/// <summary>
	/// Adds a script and fills its fields as a scene would: each GameObject field gets its object,
	/// each AudioClip field a clip named as the field.
	/// </summary>
	T Add<T> (string name) where T : Component, new() {
		// AddComponent already calls Awake, before the loop below fills the fields, so Awake sees
		// them unset.
		T script = objects [name].AddComponent<T> ();
		foreach (FieldInfo f in typeof (T).GetFields ()) {
			if (f.FieldType == typeof (AudioClip))
				f.SetValue (script, new AudioClip { name = f.Name });
			if (f.FieldType == typeof (GameObject))
				f.SetValue (script, objects [fieldObjects.GetValueOrDefault (f.Name, f.Name)]);
		}
		return script;
	}

	/// <summary>
	/// Carries out one command and tells the state after it, with what happened since the last line.
	/// </summary>
	public string Run (string line) {
		string said;
		try {
			// A blank line splits to no words, so a[0] throws and is reported like a missing
			// argument, an unknown name or a bad number; the state is still reported.
			said = Command (line.Split (' ', StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception e) when (e is KeyNotFoundException || e is FormatException || e is IndexOutOfRangeException) {
			said = "unknown command or name: " + line;
		}
		GameObject catObject = objects ["Cat"];
		// Read after the command, so after a load this is the new level's cat. HP is still read
		// when the cat object is destroyed.
		CharacterControllerScript cat = catObject.GetComponent<CharacterControllerScript> ();
		List<string> happened = AudioSource.played.Select (s => "sound " + s).Concat (Application.asked).ToList ();
		if (Advertisement.shown > ads)
			happened.Add ("ad shown");
		ads = Advertisement.shown;
		// Set before the list is cleared. Sounds and requests are cleared so that each one is
		// reported on one reply only.
		quit = Application.asked.Contains ("quit");
		AudioSource.played.Clear ();
		Application.asked.Clear ();
		// A reply reads like 'Level5 | HP 100 bar 1 | cat velocity (0, 0) facing right | time 1 |
		// shown ...', led by the command's own text when it has any.
		return (said == "" ? "" : said + " | ") + SceneManager.GetActiveScene ().name
			+ " | HP " + cat.HP.ToString ("0.##") + " bar " + objects ["TImage"].transform.localScale.x.ToString ("0.##")
			+ " | cat " + (catObject ? "velocity " + catObject.GetComponent<Rigidbody2D> ().velocity + " facing " + (catObject.transform.localScale.x > 0 ? "right" : "left") : "gone")
			+ " | time " + Time.timeScale + " | shown " + string.Join (" ", ui.Where (n => objects [n].activeSelf))
			+ (happened.Count > 0 ? " | " + string.Join (", ", happened) : "");
	}

	string Command (string[] a) {
		switch (a [0]) {
		case "move":
			// Sets the touch input the cat script reads: 'move -0.5' walks left at half speed.
			objects ["Cat"].GetComponent<CharacterControllerScript> ().move = float.Parse (a [1]);
			return "";
		case "jump":
			objects ["Cat"].GetComponent<CharacterControllerScript> ().Jump ();
			return "";
		case "up":
			// The press holds for one frame only, because Time.Step clears it, so 'up' needs a
			// following 'wait'.
			Input.Press (KeyCode.UpArrow);
			return "";
		case "click":
			GameObject menu = objects ["Menu"];
			foreach (MonoBehaviour button in new MonoBehaviour[] { menu.GetComponent<InMenu> (), menu.GetComponent<Pause> () }) {
				// Only public methods declared on InMenu or Pause count, so inherited members are
				// not buttons. InMenu is tried first.
				MethodInfo m = button.GetType ().GetMethod (a [1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (m != null) {
					m.Invoke (button, null);
					return "";
				}
			}
			return "no button " + a [1];
		case "hit":
			GameObject first = objects [a [1]], second = objects [a [2]];
			// A destroyed or hidden object takes no contact.
			if (!first || !second || !first.activeSelf || !second.activeSelf)
				return "no contact";
			Collider2D firstCollider = first.GetComponent<Collider2D> (), secondCollider = second.GetComponent<Collider2D> ();
			// Both sides get the trigger, first before second, each with the other's collider.
			first.SendMessage ("OnTriggerEnter2D", secondCollider);
			second.SendMessage ("OnTriggerEnter2D", firstCollider);
			return "";
		case "put":
			Transform t = objects [a [1]].transform;
			// Keeps z, so the depth of the camera and the backgrounds stays the same.
			t.position = new Vector3 (float.Parse (a [2]), float.Parse (a [3]), t.position.z);
			return "";
		case "wait":
			// Runs whole 0.02 s frames, rounded: 'wait 1' gives 50 frames, 'wait 0.2' gives 10,
			// and a wait under half a frame runs none.
			for (int i = (int)Math.Round (float.Parse (a [1]) / 0.02f); i > 0; i--)
				Time.Step (0.02f);
			return "";
		case "look":
			GameObject o = objects [a [1]];
			Rigidbody2D body = o.GetComponent<Rigidbody2D> ();
			return !o ? a [1] + " gone" : a [1] + (o.activeSelf ? " shown" : " hidden") + " at " + o.transform.position
				+ " scale " + o.transform.localScale + " rotation " + o.transform.eulerAngles + (body ? " velocity " + body.velocity : "");
		}
		// Run reports any other first word as an unknown command.
		throw new KeyNotFoundException ();
	}
}

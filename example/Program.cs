// Plays the host's part that Unity plays for the game: builds each scene in code (blank placeholders for art
// and sound), runs the frames and passes on the player's taps, swipes and the contacts the physics would report.
// Reads one command a line from standard input until it ends.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each step advances the clock by 0.02 s of unscaled time, so "frames 50" is one second and a
	/// 0.2 s fade takes 10 frames.
	/// </summary>
	const float frameTime = 0.02f;
	/// <summary>
	/// Click actions of the current scene, keyed by object; the scene builders fill it and each
	/// scene load empties it, so only objects of the live scene can be clicked.
	/// </summary>
	static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action> ();

	static Program ()
	{
		// Scenes are indexed in the order they are added: MainMenu is 0 and LevelN is N, so
		// Application.LoadLevel (3) builds Level3.
		Host.AddScene ("MainMenu", MainMenu);
		for (int i = 1; i <= 10; i++) {
			// A copy for each pass, because the lambda would otherwise capture the shared loop
			// variable and every scene would build level 11.
			int level = i;
			Host.AddScene ("Level" + level, () => Level (level));
		}
	}

	public static void Main ()
	{
		Start ();
		string line;
		while ((line = Console.ReadLine ()) != null)
			Run (line);
	}

	public static void Start ()
	{
		// Builds the menu, then runs one frame so each new script gets its Start call before any
		// command.
		Application.LoadLevel (0);
		Host.Frame (frameTime);
	}

	public static void Run (string line)
	{
		var words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		try {
			switch (words [0]) {
			case "frames":
				// A count of zero or less runs no frame; a missing or non-numeric count throws and
				// is reported below.
				for (int i = int.Parse (words [1]); i > 0; i--)
					Host.Frame (frameTime);
				// Returns early to skip the closing frame, as "show" and unknown commands also do.
				return;
			case "show":
				Console.WriteLine (Show (Find (words [1])));
				return;
			case "click":
				Click (Active (words [1]));
				break;
			case "tap":
				// Presses the mouse at that screen point for the next frame only, since Host.Frame
				// clears the press afterwards.
				Host.SetInput (true, new Vector3 (float.Parse (words [1]), float.Parse (words [2]), 0f));
				break;
			case "swipe":
				// A swipe spans two frames: the touch begins in this one and ends in the frame run
				// after the switch, with the mouse position left as it was.
				Host.SetInput (false, Input.mousePosition, new Touch { phase = TouchPhase.Began, position = new Vector2 (float.Parse (words [1]), float.Parse (words [2])) });
				Host.Frame (frameTime);
				Host.SetInput (false, Input.mousePosition, new Touch { phase = TouchPhase.Ended, position = new Vector2 (float.Parse (words [3]), float.Parse (words [4])) });
				break;
			case "enter":
			case "leave":
				Contact (words [0] == "enter", Active (words [1]));
				break;
			case "event":
				Active ("worm").SendMessage (words [1]);
				break;
			default:
				Console.WriteLine ("unknown command: " + words [0]);
				return;
			}
			// One frame after each input command lets Update see that input before the next
			// command is read.
			Host.Frame (frameTime);
		} catch (Exception e) {
			// Any failure, whether a bad number, a missing word or an exception thrown by a
			// script, is printed and reading goes on.
			Console.WriteLine ("cannot " + line + ": " + e.Message);
		}
	}

	// The live object of that name, an active one first.
	public static GameObject Find (string name)
	{
		// OrderByDescending is stable, so among live objects of one name an active one wins and
		// ties keep creation order; destroyed objects have already left Host.objects.
		return Host.objects.Where (g => g.name == name).OrderByDescending (g => g.activeInHierarchy).FirstOrDefault ()
			?? throw new ArgumentException ("there is no " + name);
	}

	static GameObject Active (string name)
	{
		var go = Find (name);
		return go.activeInHierarchy ? go : throw new ArgumentException (name + " is not active");
	}

	static void Click (GameObject go)
	{
		// An object counts as locked only when it has a collider that is switched off; an object
		// with no collider at all is not locked.
		if (go.GetComponent<BoxCollider> () is { enabled: false } || go.GetComponent<Collider2D> () is { enabled: false })
			throw new ArgumentException (go.name + " is locked");
		(clicks.GetValueOrDefault (go) ?? throw new ArgumentException (go.name + " takes no click")) ();
	}

	// What the physics reports when the worm's collider meets or leaves another one.
	static void Contact (bool enter, GameObject other)
	{
		// The worm is moved first so that both sides see it at the place of contact; the worm then
		// hears of the other collider before the other hears of the worm's.
		var worm = Active ("worm");
		var collider = other.GetComponent<Collider2D> () ?? throw new ArgumentException (other.name + " has no collider");
		if (enter)
			worm.transform.position = other.transform.position;
		string message = enter ? "OnTriggerEnter2D" : "OnTriggerExit2D";
		worm.SendMessage (message, collider);
		other.SendMessage (message, worm.GetComponent<Collider2D> ());
	}

	static string Show (GameObject go)
	{
		var t = go.transform;
		var parts = new List<string> { go.name + (go.activeInHierarchy ? " active" : " inactive"), "at " + t.position, "scale " + t.localScale, "rotation " + t.eulerAngles };
		foreach (var c in go.GetComponents<Component> ())
			parts.Add (c switch {
				UILabel label => "text '" + label.text + "'",
				UISlider slider => "value " + slider.value,
				TweenAlpha alpha => "alpha " + alpha.value,
				Rigidbody2D body => "velocity " + body.velocity + " drag " + body.drag + " gravity " + body.gravityScale,
				Animator animator => "animator " + string.Join (" ", new[] { "fly", "swim", "run", "caught" }.Where (animator.GetBool)),
				SpriteRenderer sprite => "sprite " + sprite.color + (sprite.enabled ? "" : " hidden"),
				Camera camera => "camera " + camera.rect + " size " + camera.orthographicSize,
				Behaviour b when b is Collider2D || b is BoxCollider => "collider " + (b.enabled ? "on" : "off"),
				_ => c.GetType ().Name + (c is Behaviour { enabled: false } ? " off" : "")
			});
		return string.Join (", ", parts);
	}

	static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, string tag = "Untagged", bool active = true)
	{
		var go = new GameObject (name) { tag = tag };
		go.transform.position = new Vector3 (x, y, 0f);
		if (parent != null)
			go.transform.parent = parent.transform;
		// Done before any component is added, so scripts later added to an inactive object get
		// Awake and OnEnable only when it is switched on.
		go.SetActive (active);
		return go;
	}

	static GameObject Button (string name, GameObject parent, Action click)
	{
		var go = Make (name, parent);
		clicks [go] = click;
		return go;
	}

	// An object that the worm can meet.
	static GameObject Body (string name, float x, float y, string tag, bool active = true)
	{
		var go = Make (name, null, x, y, tag, active);
		// The collider lets Contact accept the object and lets Click treat it as locked once the
		// collider is switched off.
		go.AddComponent<Collider2D> ();
		return go;
	}

	static GameObject Fade (GameObject go, float from, float to)
	{
		var tween = go.AddComponent<TweenAlpha> ();
		// The tween starts at from and stays there until PlayForward turns it on; its 0.2 s run is
		// 10 frames.
		tween.from = tween.value = from;
		tween.to = to;
		tween.duration = 0.2f;
		return go;
	}

	static void Loaded (string scene)
	{
		clicks.Clear ();
		Console.WriteLine ("scene " + scene);
	}

	static void MainMenu ()
	{
		Loaded ("MainMenu");
		var menu = Make ("menu").AddComponent<MainMenuManager> ();
		menu.Logo = Fade (Make ("logo"), 1f, 0f);
		menu.Buttons = Fade (Make ("buttons"), 1f, 0f);
		Button ("play", menu.Buttons, menu.playButton);
		menu.noADsButton = Button ("noads", menu.Buttons, menu.NoADs);
		menu.levelSelection = Fade (Make ("levels", active: false), 0f, 1f);
		for (int i = 1; i <= 10; i++) {
			int level = i;
			var entry = Make ("level" + level, menu.levelSelection);
			entry.AddComponent<levelHelper> ().level = level;
			// The entry's level is read at click time, so changing its levelHelper later redirects
			// the click.
			clicks [entry] = () => menu.loadLevel (entry.GetComponent<levelHelper> ().level);
			var box = entry.AddComponent<BoxCollider> ();
			// Only level 1's entry starts clickable; the tests expect an owned level's collider to
			// be on once the menu has started.
			box.enabled = level == 1;
			if (level > 1) {
				var locker = entry.AddComponent<LevelSelectionLocker> ();
				locker.lockObject = Button ("lock" + level, entry, () => menu.purchaseLevel (level));
				locker.levelLabel = Make ("label" + level, entry, active: false);
				locker.collider = box;
				menu.levelsList.Add (locker);
			}
		}
	}

	static GameObject Panel (string name, GameController game, out UILabel text)
	{
		// Each panel is built inactive with its own "restart" and "menu" buttons; because these
		// names repeat, a click finds the button on whichever panel is shown.
		var panel = Make (name, active: false);
		text = Make (name + "text", panel).AddComponent<UILabel> ();
		Button ("restart", panel, game.restartlevel);
		Button ("menu", panel, game.MainMenu);
		return panel;
	}

	static void Level (int level)
	{
		Loaded ("Level" + level);
		var game = Make ("GameController", tag: "GameController").AddComponent<GameController> ();
		game.scoreText = Make ("score").AddComponent<UILabel> ();
		game.gameOverPanel = Panel ("gameover", game, out game.gameOverText);
		game.gameWinPanel = Panel ("win", game, out game.gameWinText);
		Button ("next", game.gameWinPanel, game.NextLevel);
		game.gamePausePanel = Panel ("pausepanel", game, out game.gamePauseText);
		Button ("resume", game.gamePausePanel, game.resumeGame);
		game.pauseButton = Button ("pause", null, game.pauseGame);
		game.tensionBar = Make ("tension", active: false);
		game.tensionBar.AddComponent<UISlider> ();
		game.worm = Make ("wormprop", null, 12f, 1f, active: false);
		// Level 10 leads to scene 0, the menu; any other level N leads to N + 1, so level 3 leads
		// to 4.
		game.nextlevel = level < 10 ? level + 1 : 0;

		var camera = Make ("camera", tag: "MainCamera");
		camera.AddComponent<Camera> ();
		var follow = camera.AddComponent<FollowCamera> ();
		follow.xOffset = 3.8f;
		follow.zOffset = -10f;

		var worm = Body ("worm", -8f, 1f, "Player");
		worm.AddComponent<Rigidbody2D> ();
		worm.AddComponent<Animator> ();
		worm.AddComponent<SpriteRenderer> ();
		var player = worm.AddComponent<PlayerScript> ();
		// A click reaches the worm's scripts as OnMouseDown, as a press on its collider would.
		clicks [worm] = () => worm.SendMessage ("OnMouseDown");
		player.Hook = Make ("hook", worm, active: false);
		player.WaterPrefab = Make ("splash");
		player.MainCamera = camera;
		player.TensionSliderObject = game.tensionBar;
		// Exit and bucket start inactive, so "enter exit" and "enter bucket" fail until something
		// switches them on.
		player.exit = game.Exit = Body ("exit", 8f, -1f, "exit", false);
		player.Bucket = game.bucket = Body ("bucket", 12f, 1f, "bucket", false);
		player.target = Make ("target", null, 12f, 1f);

		Body ("water", 0f, -3f, "water");
		for (int i = 1; i <= 3; i++)
			Body ("coin" + i, i * 2f - 4f, -3f, "coin");
		var hurdle = Body ("hurdle", 4f, -4f, "hurdle");
		hurdle.AddComponent<SpriteRenderer> ();
		hurdle.AddComponent<HurdleScript> ().speed = 1f;
		var fish = Body ("fish", 6f, -5f, "Fish");
		fish.AddComponent<Animator> ();
		fish.AddComponent<Rigidbody2D> ();
		var range = Make ("fishrange", fish, 3f, -5f);
		range.AddComponent<Collider2D> ();
		range.AddComponent<FishScript> ().fishTransform = fish.transform;

		var swipe = Make ("swipe").AddComponent<SwipeScript> ();
		swipe.followCameraScript = follow;
		swipe.playerTransform = worm.transform;
		Make ("sound").AddComponent<SoundManager> ().waterSplash = new AudioClip { name = "splash", length = 1f };
		Make ("ads").AddComponent<AdManager> ();
		var cloud = Make ("cloud", null, -5f, 4f);
		var drift = cloud.AddComponent<TweenPosition> ();
		drift.from = cloud.transform.position;
		drift.to = new Vector3 (5f, 4f, 0f);
		clicks [cloud] = cloud.AddComponent<CloudHelper> ().playForward;
		var viewport = Make ("uicamera");
		viewport.AddComponent<Camera> ();
		var fit = viewport.AddComponent<UIViewport> ();
		fit.topLeft = Make ("topleft", viewport, -8f, 3f).transform;
		fit.bottomRight = Make ("bottomright", viewport, 8f, -3f).transform;
	}
}

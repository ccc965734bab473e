/*
 * Drives the example host through its text commands and checks scene objects, store balances, time
 * and the console log. Each test starts from a fresh main menu: the constructor empties the
 * balances, sets the market to unpaid, sends console output to a private log and loads the menu,
 * and Dispose puts the console back. Commands go through Program.Run, so a failing command is only
 * written to the log, while lookups go straight to Program.Find, which throws when no live object
 * has the name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Soomla.Store;
using UnityEngine;
using Xunit;

// One test a job of ../shared/JOBS.md, then the rules they rest on, through the example's own scenes and host.
// The engine's state is static: the tests of this one class run one at a time.
public class Jobs : IDisposable
{
	readonly TextWriter console = Console.Out;
	readonly StringWriter log = new StringWriter ();

	public Jobs ()
	{
		// Balances and the paid switch are static, so each test resets them before the menu reads
		// them.
		StoreInventory.balances.Clear ();
		PurchaseWithMarket.paid = false;
		// Redirected before the menu loads, so everything printed, scene names and failed commands
		// included, lands in the log.
		Console.SetOut (log);
		Program.Start ();
	}

	public void Dispose ()
	{
		Console.SetOut (console);
	}

	/// <summary>
	/// A log that holds the phrase twice splits into three parts, giving 2.
	/// </summary>
	int ads => log.ToString ().Split ("interstitial shown").Length - 1;

	static void Run (params string[] lines)
	{
		foreach (var line in lines)
			Program.Run (line);
	}

	static GameObject Get (string name) => Program.Find (name);

	static T Get<T> (string name) => Program.Find (name).GetComponent<T> ();

	/// <summary>
	/// Loads a level by scene index, bypassing the menu, then runs one frame so its scripts get
	/// Start.
	/// </summary>
	static void Play (int level)
	{
		Application.LoadLevel (level);
		Run ("frames 1");
	}

	/// <summary>
	/// The exit and bucket start inactive, so this order needs the fish to have switched them on
	/// first.
	/// </summary>
	static void Win () => Run ("enter fish", "enter exit", "enter bucket");

	[Fact]
	public void OpeningTheMenuShowsTheOwnedLevelsAndHidesNoAdsOnceOwned ()
	{
		StoreInventory.GiveItem ("level3", 1);
		StoreInventory.GiveItem ("no_ads", 1);
		// Reloads the menu so it reads the balances just given.
		Program.Start ();
		Assert.True (Get ("label3").activeSelf);
		Assert.False (Get ("lock3").activeSelf);
		Assert.True (Get<BoxCollider> ("level3").enabled);
		Assert.False (Get<BoxCollider> ("level2").enabled);
		Assert.False (Get ("noads").activeSelf);
	}

	[Fact]
	public void PlayFadesTheMenuOutAndTheLevelSelectionIn ()
	{
		Run ("click play");
		Assert.True (Get<TweenAlpha> ("logo").enabled);
		Assert.False (Get ("levels").activeSelf);
		// Ten frames of 0.02 s are the 0.2 s that the menu's fades last.
		Run ("frames 10");
		Assert.True (Get ("levels").activeSelf);
		Assert.Equal (0f, Get<TweenAlpha> ("buttons").value);
		Assert.True (Get<TweenAlpha> ("levels").enabled);
	}

	[Fact]
	public void ChoosingALevelLoadsTheEntrysLevelAndALockedEntryTakesNoClick ()
	{
		// The locked entry's click fails inside Program.Run and is only logged, so the scene stays
		// 0.
		Run ("click play", "frames 10", "click level2");
		Assert.Equal (0, Application.loadedLevel);
		// The click action reads this field at click time, so level1 now loads scene 3.
		Get<levelHelper> ("level1").level = 3;
		Run ("click level1");
		Assert.Equal (3, Application.loadedLevel);
	}

	[Fact]
	public void BuyingALevelUnlocksItOnlyWhenPaid ()
	{
		Run ("click play", "frames 10", "click lock4");
		Assert.Equal (0, StoreInventory.GetItemBalance ("level4"));
		Assert.True (Get ("lock4").activeSelf);
		PurchaseWithMarket.paid = true;
		// Once paid, the same lock buys the level, and its entry then takes a click.
		Run ("click lock4", "click level4");
		Assert.Equal (1, StoreInventory.GetItemBalance ("level4"));
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void BuyingNoAdsHidesTheButtonAndEndsTheInterstitialsOnlyWhenPaid ()
	{
		Run ("click noads");
		Assert.True (Get ("noads").activeSelf);
		PurchaseWithMarket.paid = true;
		Run ("click noads");
		Assert.False (Get ("noads").activeSelf);
		Play (1);
		Run ("enter hurdle");
		Assert.True (Get ("gameover").activeSelf);
		// With no_ads owned, the loss shows no interstitial.
		Assert.Equal (0, ads);
	}

	[Fact]
	public void ClickingTheWormJumpsItInOnce ()
	{
		Play (1);
		// The second click leaves the velocity of the first jump unchanged.
		Run ("click worm", "click worm");
		Assert.Equal (new Vector2 (7f, 7f), Get<Rigidbody2D> ("worm").velocity);
		Assert.True (Get<Animator> ("worm").GetBool ("fly"));
	}

	[Fact]
	public void TheWaterSwitchesToSwimmingWithASplashAndATapSteers ()
	{
		Play (1);
		Run ("enter water");
		var worm = Get ("worm");
		var body = worm.GetComponent<Rigidbody2D> ();
		Assert.Equal ((10f, 0f), (body.drag, body.gravityScale));
		Assert.True (worm.GetComponent<Animator> ().GetBool ("swim"));
		Assert.False (worm.GetComponent<Animator> ().GetBool ("fly"));
		Assert.Equal (worm.transform.position, Get ("splash(Clone)").transform.position);
		var sound = Get<AudioSource> ("audioclip");
		Assert.Equal (worm.transform.position, sound.transform.position);
		Assert.Same (Get<SoundManager> ("sound").waterSplash, sound.clip);
		// 50 frames are the clip's 1 s, after which its sound object is gone.
		Run ("frames 50");
		Assert.Throws<ArgumentException> (() => Get ("audioclip"));
		Run ("tap 100 100");
		Assert.Equal (-1f, worm.transform.localScale.x);
		Assert.True (body.velocity.x < 0f && body.velocity.y < 0f);
		Assert.Equal (4f, body.velocity.magnitude, 0.001f);
		Assert.Equal (49.97f, worm.transform.eulerAngles.z, 0.01f);
		Run ("tap 700 400");
		Assert.Equal (1f, worm.transform.localScale.x);
		Assert.Equal (18.35f, worm.transform.eulerAngles.z, 0.01f);
		Run ("leave water");
		Assert.Equal (3f, body.gravityScale);
	}

	[Fact]
	public void ACoinIsTakenAndScored ()
	{
		Play (1);
		Run ("enter coin2");
		Assert.Equal ("1", Get<UILabel> ("score").text);
		Assert.Throws<ArgumentException> (() => Get ("coin2"));
	}

	[Fact]
	public void AHurdleKillsTheWormAndEndsTheGame ()
	{
		Play (1);
		Run ("enter coin1", "enter hurdle", "click worm");
		Assert.True (Get ("hook").activeSelf);
		Assert.True (Get ("gameover").activeSelf);
		Assert.Equal ("10", Get<UILabel> ("gameovertext").text);
		Assert.False (Get ("pause").activeSelf);
		Assert.Equal (1, ads);
		Assert.Equal (Vector2.zero, Get<Rigidbody2D> ("worm").velocity);
	}

	[Fact]
	public void TheCaughtFishIsHookedUntilTheTensionRunsOut ()
	{
		Play (1);
		Run ("enter fish");
		var fish = Get ("fish");
		var joint = fish.GetComponent<HingeJoint2D> ();
		Assert.True (fish.GetComponent<Animator> ().GetBool ("caught"));
		Assert.False (Get<FishScript> ("fishrange").enabled);
		Assert.Same (Get<Rigidbody2D> ("worm"), joint.connectedBody);
		Assert.Equal (-2.86f, Get<FollowCamera> ("camera").xOffset);
		Assert.True (Get ("exit").activeSelf && Get ("bucket").activeSelf && Get ("tension").activeSelf);
		Assert.Equal (0.995f, Get<UISlider> ("tension").value, 0.0001f);
		// 1300 frames are 26 s of game time.
		Run ("frames 1300");
		Assert.Null (joint.connectedBody);
		Assert.True (Get ("gameover").activeSelf);
	}

	[Fact]
	public void TheExitThrowsTheWormTowardsTheTarget ()
	{
		Play (1);
		Run ("enter water", "enter fish", "enter exit", "leave water");
		var body = Get<Rigidbody2D> ("worm");
		Assert.Equal (9.131f, body.velocity.x, 0.01f);
		Assert.Equal (7.968f, body.velocity.y, 0.01f);
		Assert.Equal ((1f, 1f), (body.drag, body.gravityScale));
	}

	[Fact]
	public void TheBucketWinsAndTheMenuThenUnlocksTheNextLevel ()
	{
		Play (1);
		Run ("enter coin1");
		Win ();
		Assert.False (Get ("worm").activeSelf);
		Assert.True (Get ("wormprop").activeSelf);
		// The win grants level2 at once, before the win panel shows.
		Assert.Equal (1, StoreInventory.GetItemBalance ("level2"));
		Assert.False (Get ("win").activeSelf);
		Run ("frames 100");
		Assert.True (Get ("win").activeSelf);
		Assert.Equal ("210", Get<UILabel> ("wintext").text);
		Assert.False (Get ("pause").activeSelf || Get ("tension").activeSelf);
		Assert.Equal (1, ads);
		Run ("click menu", "click play", "frames 10", "click level2");
		Assert.Equal (2, Application.loadedLevel);
	}

	[Fact]
	public void AWinGivesTheNextLevelOnlyWhenNotOwnedAndNothingAfterTheLast ()
	{
		StoreInventory.GiveItem ("level3", 1);
		Play (2);
		Win ();
		Play (10);
		Win ();
		// Level 2's win would give level3, which is already owned, and level 10's win gives
		// nothing, so the balances hold only the item given.
		Assert.Equal (new Dictionary<string, int> { ["level3"] = 1 }, StoreInventory.balances);
		Run ("frames 100", "click next");
		// Level 10's next scene is 0, the menu.
		Assert.Equal (0, Application.loadedLevel);
	}

	[Fact]
	public void OnlyTheFirstLossOrWinCounts ()
	{
		Play (1);
		Run ("enter hurdle");
		Win ();
		Run ("frames 100");
		Assert.False (Get ("win").activeSelf);
		Assert.Equal (0, StoreInventory.GetItemBalance ("level2"));
	}

	[Fact]
	public void PauseStopsGameTimeAndResumeRunsIt ()
	{
		Play (1);
		Run ("click pause");
		float time = Time.time;
		Run ("frames 5");
		// With timeScale 0 each frame adds 0.02 × 0 seconds, so the clock stands still.
		Assert.Equal (time, Time.time);
		Assert.True (Get ("pausepanel").activeSelf);
		Run ("click resume");
		Assert.Equal (1f, Time.timeScale);
		Assert.False (Get ("pausepanel").activeSelf);
	}

	[Fact]
	public void RestartNextAndMenuLoadTheirScenesWithTimeRunning ()
	{
		Play (3);
		Run ("click pause", "click restart");
		Assert.Equal ((3, 1f), (Application.loadedLevel, Time.timeScale));
		Run ("click pause", "click menu");
		Assert.Equal ((0, 1f), (Application.loadedLevel, Time.timeScale));
		Play (3);
		Win ();
		Run ("frames 100", "click next");
		Assert.Equal (4, Application.loadedLevel);
	}

	[Fact]
	public void TheFishChasesTheWormInItsRange ()
	{
		Play (1);
		// This moves the worm to the range's position, (3, -5), before the fish's script hears of
		// the contact.
		Run ("enter fishrange");
		var fish = Get ("fish").transform;
		Assert.Equal (5.6f, fish.position.x, 0.001f);
		Run ("frames 10");
		Assert.Equal (Get ("worm").transform.position, fish.position);
	}

	[Fact]
	public void TheCameraFollowsTheWormWithItsOffsets ()
	{
		Play (1);
		Run ("enter coin3");
		// Coin3 sits at (2, -3); the camera adds its x offset of 3.8 and its z offset of -10.
		Assert.Equal (new Vector3 (2f + 3.8f, -3f, -10f), Get ("camera").transform.position);
	}

	[Fact]
	public void QuickLongSwipesTurnTheWormAndTheCamera ()
	{
		Play (1);
		var worm = Get ("worm").transform;
		var follow = Get<FollowCamera> ("camera");
		Run ("swipe 100 200 300 210");
		Assert.Equal ((-1f, -2.86f), (worm.localScale.x, follow.xOffset));
		Run ("swipe 300 200 100 210");
		Assert.Equal ((1f, 3.8f), (worm.localScale.x, follow.xOffset));
		// A 40-pixel swipe changes neither the worm nor the camera.
		Run ("swipe 100 200 140 210");
		Assert.Equal ((1f, 3.8f), (worm.localScale.x, follow.xOffset));
	}

	[Fact]
	public void TheHurdleFlashesBetweenRedAndWhite ()
	{
		Play (1);
		var sprite = Get<SpriteRenderer> ("hurdle");
		var greens = new List<float> ();
		for (int i = 0; i < 100; i++) {
			Run ("frames 1");
			// Each frame the red channel stays 1 and green equals blue, giving a color between red
			// and white.
			Assert.Equal ((1f, sprite.color.g), (sprite.color.r, sprite.color.b));
			greens.Add (sprite.color.g);
		}
		// Over 2 s of frames the green channel must come near both ends.
		Assert.True (greens.Min () < 0.05f && greens.Max () > 0.95f);
	}

	[Fact]
	public void APointSoundPlaysItsClipThereForTheClipsLength ()
	{
		Play (1);
		var sound = SoundManager.instance.playPointSound (SoundManager.SoundType.Sound_waterSplash, new Vector2 (2f, 3f));
		Assert.Equal (new Vector3 (2f, 3f, 0f), sound.transform.position);
		Assert.True (sound.GetComponent<AudioSource> ().isPlaying);
		// After 48 frames, 0.96 s, the sound is still live; two more frames reach the clip's 1 s.
		Run ("frames 48");
		Assert.True (sound != null);
		Run ("frames 2");
		// A destroyed object compares equal to null here.
		Assert.True (sound == null);
	}

	[Fact]
	public void AClickedCloudDriftsToItsEnd ()
	{
		Play (1);
		Run ("frames 5");
		// The cloud's tween is off until clicked, so frames alone leave the cloud at its start.
		Assert.Equal (new Vector3 (-5f, 4f, 0f), Get ("cloud").transform.position);
		Run ("click cloud", "frames 50");
		// 50 frames cover the tween's default duration of 1 s.
		Assert.Equal (new Vector3 (5f, 4f, 0f), Get ("cloud").transform.position);
	}

	[Fact]
	public void TheViewportCameraFitsItsCorners ()
	{
		Play (1);
		var camera = Get<Camera> ("uicamera");
		// The expected x, y, width and height of the rect, then the orthographic size, each
		// compared within 0.001.
		Assert.Equal (new[] { 0.272f, 0.1f, 0.96f, 0.6f, 0.6f }, new[] { camera.rect.x, camera.rect.y, camera.rect.width, camera.rect.height, camera.orthographicSize },
			new FuzzyFloats ());
	}

	[Fact]
	public void AnimationEventsJumpAndPlaceTheWormAtTheStart ()
	{
		Play (1);
		Run ("event jump", "event jumpStart");
		var worm = Get ("worm");
		Assert.True (worm.GetComponent<Animator> ().GetBool ("fly") && worm.GetComponent<Animator> ().GetBool ("run"));
		Assert.Equal (new Vector3 (-10.29f, -2.80926f, 0f), worm.transform.position);
		Assert.Equal (new Vector2 (100f, 2f), worm.GetComponent<Rigidbody2D> ().velocity);
	}

	class FuzzyFloats : IEqualityComparer<float>
	{
		public bool Equals (float a, float b) => Math.Abs (a - b) < 0.001f;
		/// <summary>
		/// Every float hashes alike, so only the tolerant Equals decides.
		/// </summary>
		public int GetHashCode (float f) => 0;
	}
}

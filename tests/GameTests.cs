/*
 * Drives the start's own levels through FrameLoop one frame at a time and checks what the game
 * scripts do, through object positions, component states and the names of clips played. The
 * constructor runs again for each test: it registers the levels again, puts the clock back to
 * zero, reseeds Random, sets 45 frames a second and collects clip names. FrameLoop, Time, Random
 * and Application are static and shared, so tests run one after another, never in parallel. Load
 * asks for a level and runs one frame so that its objects exist; Run and To then step whole
 * frames.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What the game does, through the start's own levels; each test begins as a fresh start of the game.
public class GameTests {
	/// <summary>
	/// Names of the clips given to PlayClipAtPoint, in the order they were played; it starts empty
	/// in each test.
	/// </summary>
	readonly List<string> played = new List<string>();

	public GameTests () {
		Program.Register();
		Time.time = 0f;
		Random.seed = 1;
		Application.targetFrameRate = 45;
		AudioSource.clipPlayed = (clip, at) => played.Add(clip.name);
	}

	static void Load (string level) {
		Application.LoadLevel(level);
		FrameLoop.Frame();
	}

	static void Run (float seconds) {
		// Stops at the first frame where Time.time reaches the end, so a run can overshoot by up
		// to one frame of 1/45 s. For example, Run(1f) right after Load is about 45 frames.
		for (float end = Time.time + seconds; Time.time < end;) FrameLoop.Frame();
	}

	static Transform Find (string name) {
		// Finds only active objects, so a hidden or missing name throws a NullReferenceException
		// here instead of giving null.
		return GameObject.Find(name).transform;
	}

	static void Look (float x) {
		// Moves the reticle. Program's comment gives x 3 as looking away and x 0 as looking at the
		// start plane.
		Find("Reticle").position = new Vector3(x, 0, 1);
	}

	[Fact]
	public void LightningSweepsAndThunderPlaysAfterEachPass () {
		Load("Splash");
		Look(3f);
		Run(1f);
		Assert.InRange(Find("Lightning").position.x, 16.5f, 17f);
		Assert.Empty(played);
		Run(0.6f);
		Assert.Equal(new[] { "thunder" }, played);
		Run(3.6f);
		Assert.Equal(22f, Find("Lightning").position.x);
		Run(5.4f);
		Assert.True(Find("Lightning").position.x < 22f);
		Assert.Equal(new[] { "thunder", "thunder" }, played);
	}

	[Fact]
	public void GazeAtThePlaneStartsTheRide () {
		Load("Splash");
		Run(2.9f);
		Assert.DoesNotContain("start", played);
		Assert.NotEqual(0f, Find("Plane Start").eulerAngles.y);
		Run(0.6f);
		Assert.Equal(new[] { "thunder", "start" }, played);
		Assert.True(Find("Plane Start").position.x < -1f);
		Run(3.6f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void OneTimeInThreeTheSpecialPictureShowsThenFades () {
		// Set before Load so that the level's random draws use seed 2. The scream and fade that
		// this test asserts hold for seed 2's draws.
		Random.seed = 2;
		Load("Splash");
		Run(5.2f);
		Assert.Equal(new[] { "thunder", "start", "scream" }, played);
		Run(3f);
		Assert.InRange(GameObject.Find("Special").GetComponent<Renderer>().material.color.a, 0.4f, 0.6f);
		Run(1.6f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Run(0.3f);
		Assert.Equal("Game", Application.loadedLevelName);
	}

	[Fact]
	public void LookingAwayResetsTheGazeCount () {
		Load("Splash");
		Run(2f);
		Look(3f);
		Run(0.1f);
		Look(0f);
		Run(2.5f);
		Assert.DoesNotContain("start", played);
		Assert.Equal(0f, Find("Plane Start").position.x);
	}

	[Fact]
	public void HomeTitleGrowsToFullSize () {
		Load("Splash");
		Look(3f);
		Run(8f);
		Assert.InRange(Find("Title").localScale.x, 0.99f, 1f);
	}

	[Fact]
	public void RideFollowsItsSoundtrackToVideo () {
		Load("Game");
		var music = GameObject.Find("Head").GetComponent<AudioSource>();
		var eye = GameObject.Find("Eye Left");
		var light = GameObject.Find("Light").GetComponent<Light>();
		var chair = Find("Chair Root");
		// Steps frames until the soundtrack's own clock reaches the time. The cap of 4000 frames
		// (about 89 s at 45 a second) ends the loop even if the music never gets there, for
		// example once its time stops at the clip's 70 s length.
		void To (float time) {
			for (int frame = 0; music.time < time && frame < 4000; frame++) FrameLoop.Frame();
		}
		To(12f);
		Assert.InRange(eye.GetComponent<Vignetting>().strength, 0.45f, 0.55f);
		Assert.NotNull(eye.GetComponent<RadialUndistortionEffect>());
		var start = music.transform.position;
		To(14.1f);
		Assert.Null(eye.GetComponent<RadialUndistortionEffect>());
		Assert.True(music.GetComponent<CardboardHead>().enabled);
		To(20f);
		Assert.NotEqual(start, music.transform.position);
		To(30f);
		Assert.True(light.intensity < 0.01f);
		To(32f);
		Assert.InRange(music.transform.position.z, 2.9f, 3.1f);
		Assert.Equal(1f, light.intensity);
		Assert.True(eye.GetComponent<Blur>().enabled);
		Assert.True(chair.eulerAngles.x > 4f);
		To(41.9f);
		Assert.Equal(0.5f, light.intensity);
		To(43.5f);
		Assert.False(eye.GetComponent<Blur>().enabled);
		Assert.Equal(0f, chair.eulerAngles.x);
		Assert.Equal(210f / 255f, light.color.r);
		To(55.9f);
		Assert.InRange(eye.GetComponent<Fisheye>().strength, 0.3f, 0.5f);
		To(57f);
		Assert.Equal(0f, eye.GetComponent<Fisheye>().strength);
		To(63.9f);
		Assert.True(music.volume < 0.05f);
		Assert.Equal("Game", Application.loadedLevelName);
		// The level change is expected within 0.3 s after the music has nearly faded, at 63.9 s.
		Run(0.3f);
		Assert.Equal("video", Application.loadedLevelName);
	}

	[Fact]
	public void ChairTiltsLiftsAndShakesThenResets () {
		Load("Game");
		var chair = GameObject.Find("Chair").GetComponent<ControlChair>();
		var root = Find("Chair Root");
		chair.startShakeChair();
		Run(6f);
		Assert.InRange(root.eulerAngles.x, 25f, 25.2f);
		Assert.InRange(root.position.y, 0.29f, 0.31f);
		Assert.NotEqual(Quaternion.identity, chair.transform.rotation);
		chair.resetShakeChair();
		Run(0.5f);
		Assert.Equal(0f, root.eulerAngles.x);
		Assert.Equal(new Vector3(0, 0, 3), root.position);
		Assert.Equal(Quaternion.identity, chair.transform.rotation);
	}

	[Fact]
	public void EyeCameraEffectsFollowTheirMessages () {
		Load("Game");
		var eye = GameObject.Find("Eye Left");
		eye.SendMessage("startBlurHighIntensity");
		Assert.True(eye.GetComponent<Blur>().enabled);
		Assert.Equal(2f, eye.GetComponent<Blur>().strength);
		var fisheye = eye.GetComponent<Fisheye>();
		eye.SendMessage("startFisheye");
		Assert.True(fisheye.enabled);
		Run(0.5f);
		Assert.InRange(fisheye.strength, 0.45f, 0.55f);
		eye.SendMessage("destroyFisheye");
		Run(0.5f);
		// The component is gone from the object, but the kept reference still reads its last
		// strength. FrameLoop no longer calls Update on it, so the value stays where it was.
		Assert.Null(eye.GetComponent<Fisheye>());
		Assert.InRange(fisheye.strength, 0.45f, 0.55f);
	}

	[Fact]
	public void EndTitleShrinksThenSplashLoads () {
		Load("video");
		Run(7.8f);
		Assert.InRange(Find("Title").localScale.x, 0.5f, 0.51f);
		Assert.Equal("video", Application.loadedLevelName);
		Run(0.4f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Run(2f);
		// Two seconds is less than the 2.9 s in which GazeAtThePlaneStartsTheRide also heard no
		// "start".
		Assert.DoesNotContain("start", played);
	}
}

// The start: does the Unity editor's part. It builds the levels "Splash", "Game" and "video" as their scenes would,
// loads "Splash" and runs frames at 45 a second until "Splash" is back, printing what the player sees and hears.
using System;
using UnityEngine;

public static class Program {
	/// <summary>
	/// Stores one builder per level in FrameLoop.levels. Main and the test constructor both call
	/// it. A builder runs inside FrameLoop.Frame after the previous level's objects are cleared, so
	/// it only adds objects.
	/// </summary>
	public static void Register () {
		FrameLoop.levels["Splash"] = () => {
			var camera = Make("Main Camera", 0, 0, 0);
			var move = camera.AddComponent<MoveLight>();
			camera.AddComponent<Camera>();
			move.mCamera = camera.transform;
			move.pointHit = Make("Reticle", 0, 0, 1).transform;
			move.planeStart = Make("Plane Start", 0, 0, 5).transform;
			// A sphere of radius 1 at z 5. A ray from the origin along +z meets it at distance 4
			// (5 − 1). A ray from the origin toward (3, 0, 1) passes it by and misses.
			move.planeStart.gameObject.AddComponent<SphereCollider>().radius = 1f;
			move.lighting = Make("Lightning", 22, 5, 10).transform;
			move.lighting.gameObject.AddComponent<Light>();
			move.objectSpecial = Make("Special", 0, 0, 4);
			move.objectSpecial.AddComponent<Renderer>();
			// The picture starts inactive, so GameObject.Find and Show skip it until it is
			// activated.
			move.objectSpecial.SetActive(false);
			move.playSound = Clip("thunder", 3f);
			move.playSoundStartGame = Clip("start", 4f);
			move.playSoundSpecial = Clip("scream", 2f);
			var title = Title(0.1f);
			title.AddComponent<ControlHome>().gameObjectTobe = title.transform;
		};
		FrameLoop.levels["Game"] = () => {
			var head = Make("Head", 0, 1.6f, 0);
			head.AddComponent<AudioSource>().clip = Clip("soundtrack", 70f);
			var ride = head.AddComponent<ControllCamera>();
			ride._CardboardHead = head.AddComponent<CardboardHead>();
			// Head tracking starts off. Status shows this enabled flag as "tracking".
			ride._CardboardHead.enabled = false;
			ride._Camera1 = Eye("Eye Left");
			ride._Camera2 = Eye("Eye Right");
			ride._Light1 = Make("Light", 0, 3, 2).AddComponent<Light>();
			ride._Light2 = Make("Light 2", 0, 3, -2).AddComponent<Light>();
			ride._TargetChair = Make("Seat", 0, 1.1f, 3).transform;
			ride._TargetCamera2 = Make("Camera Target 2", 1, 1.1f, 4).transform;
			ride._TargetCamera3 = Make("Camera Target 3", 0, 1.6f, 8).transform;
			ride._ControlChair = Make("Chair", 0, 0.5f, 3).AddComponent<ControlChair>();
			ride._ControlChair._RootChair = Make("Chair Root", 0, 0, 3).transform;
		};
		FrameLoop.levels["video"] = () => {
			var title = Title(1f);
			title.AddComponent<ControlEndGame>().gameObjectTobe = title.transform;
		};
	}

	/// <summary>
	/// The GameObject constructor adds the object to FrameLoop.objects, so each object made here
	/// belongs to the level being built.
	/// </summary>
	static GameObject Make (string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Title (float scale) {
		var title = Make("Title", 0, 2, 5);
		title.transform.localScale = new Vector3(scale, scale, scale);
		return title;
	}

	static AudioClip Clip (string name, float length) {
		// AudioSource.Update advances its time only up to this length. For example, the
		// soundtrack's clock stops at 70 s.
		return new AudioClip { name = name, length = length };
	}

	/// <summary>
	/// Eyes are not placed, so they stay at the origin. Blur and Fisheye start disabled, so
	/// FrameLoop calls neither their Start nor their Update, and Status leaves out blur until it is
	/// enabled.
	/// </summary>
	static GameObject Eye (string name) {
		var eye = new GameObject(name);
		var effects = eye.AddComponent<ActivateBlur>();
		effects._blur = eye.AddComponent<Blur>();
		effects._blur.enabled = false;
		effects._FishEye = eye.AddComponent<Fisheye>();
		effects._FishEye.enabled = false;
		eye.AddComponent<Vignetting>();
		eye.AddComponent<RadialUndistortionEffect>();
		return eye;
	}

	/// <summary>
	/// Gives an empty string when no active object has the name. Each level's status line therefore
	/// lists only that level's objects.
	/// </summary>
	static string Show (string name, Func<GameObject, string> show) {
		var o = GameObject.Find(name);
		return o == null ? "" : " | " + show(o);
	}

	/// <summary>
	/// The time is right-aligned in five characters with one decimal, for example "  3.0s Splash".
	/// </summary>
	static string Status () {
		return $"{Time.time,5:0.0}s {Application.loadedLevelName}"
			+ Show("Lightning", o => $"lightning x {o.transform.position.x:0.0}")
			+ Show("Plane Start", o => $"plane {o.transform.position} {o.transform.eulerAngles.y:0}°")
			+ Show("Special", o => $"picture alpha {o.GetComponent<Renderer>().material.color.a:0.00}")
			+ Show("Head", o => $"music {o.GetComponent<AudioSource>().time:0.0}s vol {o.GetComponent<AudioSource>().volume:0.00} | camera {o.transform.position} tracking {(o.GetComponent<CardboardHead>().enabled ? "on" : "off")}")
			+ Show("Light", o => { var l = o.GetComponent<Light>(); return $"light {l.intensity:0.00} ({l.color.r:0.00}, {l.color.g:0.00}, {l.color.b:0.00})"; })
			+ Show("Chair Root", o => $"chair {o.transform.eulerAngles.x:0.0}° {o.transform.position}")
			+ Show("Eye Left", o => {
				// Fisheye is checked for null because it can be removed with Destroy, and
				// GetComponent then returns null.
				var blur = o.GetComponent<Blur>();
				var fisheye = o.GetComponent<Fisheye>();
				return $"vignetting {o.GetComponent<Vignetting>().strength:0.00}"
					+ (o.GetComponent<RadialUndistortionEffect>() != null ? " undistortion" : "")
					+ (blur.enabled ? $" blur {blur.strength:0}" : "")
					+ (fisheye != null && fisheye.enabled ? $" fisheye {fisheye.strength:0.00}" : "");
			})
			+ Show("Title", o => $"title {o.transform.localScale.x:0.00}");
	}

	public static void Main () {
		Register();
		// Prints each PlayClipAtPoint as it happens, with the clock time and the position.
		AudioSource.clipPlayed = (clip, at) => Console.WriteLine($"{Time.time,5:0.0}s plays {clip.name} at {at}");
		// This makes every frame's deltaTime 1/45 s, about 0.022 s.
		Application.targetFrameRate = 45;
		// This only sets the level to load. The Splash objects are built at the start of the first
		// Frame.
		Application.LoadLevel("Splash");
		int loads = 0;
		float nextLine = 0f;
		while (true) {
			string level = Application.loadedLevelName;
			FrameLoop.Frame();
			// A change of level name across one frame counts as a load. The first Splash counts
			// because the name was null before it. Splash, Game, video and Splash again make 4
			// loads, and then Main returns.
			if (level != Application.loadedLevelName) {
				loads++;
				// Prints a status line on the first frame of each new level.
				nextLine = Time.time;
			}
			// The player looks around for the first 10 s, then at the start plane.
			if (loads == 1) {
				// The look-around happens only during the first Splash. When Splash loads again,
				// the reticle stays where the level builds it.
				GameObject.Find("Reticle").transform.position = new Vector3(Time.time < 10f ? 3f : 0f, 0, 1);
			}
			if (Time.time >= nextLine) {
				Console.WriteLine(Status());
				// Adds one second instead of setting it from the clock, so lines come on the first
				// frame at or after each whole second from the level's start.
				nextLine += 1f;
			}
			if (loads == 4) {
				return;
			}
		}
	}
}

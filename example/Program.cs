// The engine's part, which the game leaves to its host: builds each scene's objects when Application.LoadLevel
// asks for one, runs frames at 60 a second and relays typed commands as clicks and car motion. No game logic here.
using System;
using System.Linq;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Sets the world position first and then attaches the parent. A null parent converts to false,
	/// so the object stays at the root.
	/// </summary>
	static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null) {
		var g = new GameObject(name);
		g.transform.position = new Vector3(x, y, z);
		if (parent) g.transform.parent = parent.transform;
		return g;
	}

	/// <summary>
	/// Size is the full extent along x, y and z. Returns the object rather than the collider, so a
	/// script can be added in the same expression.
	/// </summary>
	static GameObject Box(GameObject g, float x, float y, float z, bool trigger = false) {
		var c = g.AddComponent<Collider>();
		c.size = new Vector3(x, y, z);
		c.isTrigger = trigger;
		return g;
	}

	/// <summary>
	/// Puts the UIButton on before the script, so Click and the show command can read the button's
	/// state. Returns the script so its fields can be set.
	/// </summary>
	static T Button<T>(string name, GameObject parent = null) where T : MonoBehaviour, new() {
		var g = Obj(name, parent: parent);
		g.AddComponent<UIButton>();
		return g.AddComponent<T>();
	}

	public static void Build(string scene) {
		if (scene == "VehicleSelect") {
			var cam = Obj("Main Camera", 38, 5, -10);
			cam.AddComponent<Camera>();
			foreach (var name in new[] { "CarBttn1", "CarBttn2", "Button_Back", "Button_Drive" }) {
				var s = Button<CarSelection>(name);
				s._Camera = cam;
				s.smooth = 2;
			}
		} else if (scene == "LevelSelect") {
			GameObject first = Obj("First10levelPanel"), second = Obj("Second10levelPanel");
			// Levels 1 to 10 go under the first panel and 11 to 20 under the second. Every level
			// script then gets the same array of all twenty button objects, in level order.
			var levels = Enumerable.Range(1, 20).Select(i => Button<LevelControl>("Level" + i, i <= 10 ? first : second)).ToArray();
			foreach (var l in levels) l.Levels = levels.Select(b => b.gameObject).ToArray();
			foreach (var name in new[] { "Back_Bttn", "Drive_Bttn", "Frist10Level_Bttn", "Second10Level_Bttn" }) {
				var s = Button<LevelselectScreenControl>(name);
				s.First10levelPanel = first;
				s.Second10levelPanel = second;
			}
		} else if (Enumerable.Range(1, 20).Any(i => scene == "Level" + i)) {
			// A 2 by 1 by 4 box at height 0.5 has its bottom at 0, exactly on the floor's top
			// (centre -0.5, height 1), so car and floor touch from the first frame.
			var car = Box(Obj("backoy", 0, 0.5f, 0), 2, 1, 4);
			car.tag = "Player";
			car.AddComponent<Rigidbody>();
			car.AddComponent<FlipCar>();
			var gameplay = Obj("Gameplay").AddComponent<CarGameplay>();
			gameplay.Targets = 2;
			gameplay.Cars = Enumerable.Range(1, 4).Select(i => Obj("car" + i, 0, 0.5f, 0, car)).ToArray();
			var bay = Obj("ParkingBay", 0, 0.5f, 30);
			Box(Obj("ParkingTrigger", 0, 0.5f, 30, bay), 5, 2, 7, true).AddComponent<ParkingTrigger>().PlayerCar = car;
			// The four 0.5-thick edge strips lie just outside a car parked at the bay centre. Its
			// box spans z 28 to 32 and x -1 to 1, while the strips sit at z 26 and 34 and at x -3
			// and 3.
			Box(Obj("ParkedoutTopTrigger", 0, 0.5f, 34, bay), 6, 2, 0.5f, true).AddComponent<ParkingEdgeTrigger>();
			Box(Obj("ParkedoutButtomTrigger", 0, 0.5f, 26, bay), 6, 2, 0.5f, true).AddComponent<ParkingEdgeTrigger>();
			Box(Obj("ParkedoutLeftTrigger", -3, 0.5f, 30, bay), 0.5f, 2, 8, true).AddComponent<ParkingEdgeTrigger>();
			Box(Obj("ParkedoutRightTrigger", 3, 0.5f, 30, bay), 0.5f, 2, 8, true).AddComponent<ParkingEdgeTrigger>();
			// scale.from is left at zero, and the position tween rises two units, from (0, 3, 30)
			// to (0, 5, 30).
			var tween = Obj("LabelTween", 0, 3, 30, bay);
			var scale = tween.AddComponent<TweenScale>();
			scale.to = new Vector3(1, 1, 1);
			var position = tween.AddComponent<TweenPosition>();
			position.from = tween.transform.position;
			position.to = new Vector3(0, 5, 30);
			Obj("Label", 0, 3, 30, tween).AddComponent<LookAtObject>();
			var enemy = Box(Obj("EnemyCar", 15, 0.5f, 30), 2, 1, 4);
			enemy.AddComponent<Rigidbody>();
			var smoke = Obj("Smoke", 15, 1.5f, 30, enemy);
			smoke.SetActive(false);
			enemy.AddComponent<CarHit>().particalobject = smoke;
			var camA = Obj("Main CameraA");
			camA.AddComponent<Camera>();
			camA.AddComponent<PlayerCameraATM>().target = car.transform;
			var camM = Obj("Main CameraM");
			camM.AddComponent<Camera>().enabled = false;
			camM.AddComponent<PlayerCamera>().target = car.transform;
			Obj("Arrow", 0, 3, 0).AddComponent<DirectionalArrow>().target = bay.transform;
			Obj("Shadow").AddComponent<FollowShadow>().player = car.transform;
			var barrier = Obj("Barrier", -5, 1, 10);
			barrier.transform.eulerAngles = new Vector3(359, 0, 0);
			barrier.AddComponent<BarielRotation>();
			var sign = Obj("Sign", 5, 2, 10).AddComponent<ChangeRotaion>();
			sign.transform.eulerAngles = new Vector3(0, 45, 0);
			sign.timer = 2;
			sign.holdTime = 1;
			sign.rotation = new float[] { 0, 90, 180, 270 };
			var hud = Obj("FPS");
			hud.AddComponent<GUIText>();
			hud.AddComponent<HUDFPS>();
			var sky = Obj("Sky");
			sky.AddComponent<MeshFilter>().mesh = new Mesh { normals = new[] { Vector3.forward, Vector3.left, -Vector3.forward }, triangles = new[] { new[] { 0, 1, 2 }, new[] { 2, 1, 0 } } };
			sky.AddComponent<ReverseNormals>();
			Box(Obj("Floor", 0, -0.5f, 0), 400, 1, 400).tag = "ground";
		} else {
			Console.WriteLine("scene " + scene + " is not part of this project: it loads empty");
		}
	}

	public static void Run(float seconds) {
		// Runs whole frames of 1/60 s: seconds times 60, rounded, with at least one. Run(0) still
		// runs a frame, and Run(1/30f) runs two.
		for (int i = 0; i < Math.Max(1, Math.Round(seconds * 60)); i++) Engine.Frame(1 / 60f);
	}

	public static void Drive(float speed, float seconds) {
		var car = GameObject.Find("backoy");
		// The speed is applied along the car's current heading and held for the given time. It is
		// then cut to zero so the car stays where it stopped.
		car.rigidbody.velocity = car.transform.forward * speed;
		Run(seconds);
		car.rigidbody.velocity = Vector3.zero;
	}

	// a click reaches an active object, unless its button is disabled
	public static bool Click(string name) {
		var g = GameObject.Find(name);
		var button = g ? g.GetComponent<UIButton>() : null;
		// Refuses a missing object and one whose UIButton is disabled. An object with no UIButton
		// still takes the click.
		if (!g || button && !button.isEnabled) {
			Console.WriteLine(name + (g ? " is disabled" : ": no such active object"));
			return false;
		}
		// OnClick goes to every script on the object. In the two frames after it, a requested
		// scene is built at the end of the first and its scripts start in the second.
		g.SendMessage("OnClick");
		Run(1 / 30f);
		return true;
	}

	static void Main() {
		// Must be set before the first LoadLevel, since the engine builds the requested scene at
		// the end of the next frame.
		Engine.Build = Build;
		var loading = new GameObject("LoadingScreen").AddComponent<LoadingScreen>();
		loading.loadingTexture = new Texture { name = "blank placeholder" };
		Application.LoadLevel("VehicleSelect");
		Run(1 / 30f);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splitting drops repeated spaces. The first word is the command; the rest, rejoined,
			// is an object name that may hold spaces, such as Main Camera.
			var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) continue;
			// Looked up again for each line, since a click can change the scene.
			var car = GameObject.Find("backoy");
			var rest = string.Join(" ", a.Skip(1));
			try {
				if (a[0] == "click") Click(rest);
				else if (a[0] == "wait") Run(float.Parse(a[1]));
				else if (a[0] == "show") {
					var shown = Engine.Objects.Where(g => rest == "" || g.name == rest).ToList();
					if (shown.Count == 0) Console.WriteLine("no object " + rest);
					foreach (var g in shown) {
						var b = g.GetComponent<UIButton>();
						var t = g.GetComponent<GUIText>();
						Console.WriteLine(g.name + (g.activeInHierarchy ? "" : " (inactive)") + " at " + g.transform.position + " angles " + g.transform.eulerAngles
							+ (b ? b.isEnabled ? " enabled" : " disabled" : "") + (t ? " text \"" + t.text + "\" colour " + t.material.color : ""));
					}
				} else if ((a[0] == "steer" || a[0] == "drive") && !car) Console.WriteLine("no car in this scene");
				else if (a[0] == "steer") car.transform.eulerAngles = new Vector3(0, float.Parse(a[1]), 0);
				else if (a[0] == "drive") Drive(float.Parse(a[1]), float.Parse(a[2]));
				else Console.WriteLine("unknown command: " + a[0] + " (click NAME, steer DEGREES, drive SPEED SECONDS, wait SECONDS, show [NAME])");
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				// Only unreadable numbers and missing arguments are caught; the line is reported
				// and reading goes on.
				Console.WriteLine("cannot read: " + line);
			}
		}
	}
}

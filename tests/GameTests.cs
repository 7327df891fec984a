/*
 * Drives the scene builder from Scenes and the engine frame by frame, then checks the game's
 * scripts through object state, PlayerPrefs and printed output. Each test calls Open, which clears
 * the static engine, sends the console into a StringWriter and asks for one scene. That scene is
 * built only at the end of Open's single frame, so no script has run Awake or Start yet. Tests
 * that seed PlayerPrefs do it in that gap and then run a frame, so Start reads the seeded values.
 * The helpers find objects by name, inactive ones included, unlike GameObject.Find.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static, as in the engine: one test at a time, each from an empty scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	StringWriter output = new StringWriter();

	void Open(string scene) {
		Engine.Reset();
		Engine.Build = Scenes.Build;
		Console.SetOut(output);
		Application.LoadLevel(scene);
		Engine.Frame(1 / 60f);
	}

	static GameObject G(string name) { return Engine.Objects.FirstOrDefault(g => g.name == name); }
	static Transform T(string name) { return G(name).transform; }
	static bool Enabled(string name) { return G(name).GetComponent<UIButton>().isEnabled; }
	static CarGameplay Gameplay { get { return G("Gameplay").GetComponent<CarGameplay>(); } }
	static void Near(float expected, float actual, float within = 0.05f) { Assert.InRange(actual, expected - within, expected + within); }

	/// <summary>
	/// Puts the car 10 units short of the enemy on the same z, heading along +x, and drives 12
	/// units whatever the speed: at 20 that is 0.6 s, or 36 frames. The boxes ignore heading and
	/// both are 2 wide in x, so contact starts once the car reaches x 13.
	/// </summary>
	static void Ram(float speed) {
		T("backoy").position = new Vector3(5, 0.5f, 30);
		T("backoy").eulerAngles = new Vector3(0, 90, 0);
		Scenes.Drive(speed, 12 / speed);
	}

	[Fact]
	public void ChoosingACarGlidesTheCameraToItAndSavesItsName() {
		Open("VehicleSelect");
		Scenes.Run(0);
		Scenes.Click("CarBttn2");
		Scenes.Click("CarBttn2");
		Scenes.Run(3);
		Assert.Equal("car3", PlayerPrefs.GetString("Carname"));
		Near(6.5f, T("Main Camera").position.x);
		Assert.True(Enabled("CarBttn1") && Enabled("CarBttn2"));
		Assert.Contains("sound bttn_Click", output.ToString());
		Scenes.Click("Button_Drive");
		Assert.Equal("LevelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void CarNumberStaysOneToFourWithTheEndButtonsOff() {
		Open("VehicleSelect");
		Scenes.Run(0);
		// SendMessage skips Click's disabled-button check, so all five presses reach the script
		// even after CarBttn2 turns off, and the name must still stop at car4.
		for (int i = 0; i < 5; i++) G("CarBttn2").SendMessage("OnClick");
		Scenes.Run(0);
		Assert.Equal("car4", PlayerPrefs.GetString("Carname"));
		Assert.False(Enabled("CarBttn2"));
		for (int i = 0; i < 5; i++) G("CarBttn1").SendMessage("OnClick");
		Scenes.Run(0);
		Assert.Equal("car1", PlayerPrefs.GetString("Carname"));
		Assert.False(Enabled("CarBttn1"));
		Assert.True(Enabled("CarBttn2"));
		Scenes.Click("Button_Back");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void LevelShowsOnlyTheChosenCarModel() {
		Open("Level1");
		// Seeded after the build but before any script has started, so Start reads car3.
		PlayerPrefs.SetString("Carname", "car3");
		Scenes.Run(0);
		Assert.Equal(new[] { "car3" }, new[] { "car1", "car2", "car3", "car4" }.Where(n => G(n).activeInHierarchy));
	}

	[Fact]
	public void LevelPagesShowOneAtATime() {
		Open("LevelSelect");
		Scenes.Run(0);
		Assert.True(G("Level1").activeInHierarchy);
		Assert.False(G("Level11").activeInHierarchy);
		Assert.False(Enabled("Frist10Level_Bttn"));
		Scenes.Click("Second10Level_Bttn");
		Assert.False(G("Level1").activeInHierarchy);
		Assert.True(G("Level11").activeInHierarchy);
		Assert.True(Enabled("Frist10Level_Bttn"));
		Assert.False(Enabled("Second10Level_Bttn"));
		Scenes.Click("Back_Bttn");
		Assert.Equal("VehicleSelect", Application.loadedLevelName);
	}

	[Fact]
	public void LevelsUpToTheCompletedOneOpenAndLoad() {
		Open("LevelSelect");
		PlayerPrefs.SetInt("LevelCompleted", 1);
		Scenes.Run(0);
		Assert.True(Enabled("Level1") && Enabled("Level2"));
		Assert.False(Enabled("Level3"));
		Scenes.Click("Level2");
		Assert.Equal("Level2", Application.loadedLevelName);
	}

	[Fact]
	public void AStoredLevelPastTwentyOpensAllTwenty() {
		Open("LevelSelect");
		PlayerPrefs.SetInt("LevelCompleted", 25);
		Scenes.Run(0);
		Assert.All(Enumerable.Range(1, 20), i => Assert.True(Enabled("Level" + i)));
	}

	[Fact]
	public void ParkingInTheBayCountsItsTargetOnceAndRemovesIt() {
		Open("Level1");
		Scenes.Run(0);
		// Heading 0 drives along +z: 10 units a second for 180 frames moves the car from z 0 to
		// 30, the bay's centre, where it stops. The extra second gives the parking time to be
		// counted.
		Scenes.Drive(10, 3);
		Scenes.Run(1);
		Assert.Null(G("ParkingBay"));
		Assert.Null(G("ParkedoutTopTrigger"));
		Assert.Equal(1, Gameplay.Targets);
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void ParkingIsRefusedWhileMovingFacingAwayOrOnAnEdge() {
		Open("Level1");
		Scenes.Run(0);
		var car = G("backoy");
		// Three refused tries come first: a creep of 0.02 a second, a 90 degree heading, and x 2,
		// where the car's box (x 1 to 3) overlaps the right edge strip (x 2.75 to 3.25). Only the
		// last try, centred and still, may count.
		car.transform.position = new Vector3(0, 0.5f, 30);
		car.rigidbody.velocity = new Vector3(0, 0, 0.02f);
		Scenes.Run(0.5f);
		car.rigidbody.velocity = Vector3.zero;
		car.transform.eulerAngles = new Vector3(0, 90, 0);
		Scenes.Run(0.5f);
		car.transform.eulerAngles = Vector3.zero;
		car.transform.position = new Vector3(2, 0.5f, 30);
		Scenes.Run(0.5f);
		Assert.Equal(2, Gameplay.Targets);
		car.transform.position = new Vector3(0, 0.5f, 30);
		Scenes.Run(0.5f);
		Assert.Equal(1, Gameplay.Targets);
	}

	[Fact]
	public void RammingTheEnemyCarDownsItThenRemovesIt() {
		Open("Level1");
		Scenes.Run(0);
		Ram(20);
		Assert.True(G("Smoke").activeInHierarchy);
		Assert.Equal(2, G("EnemyCar").rigidbody.drag);
		Assert.Equal(1, Gameplay.Targets);
		Scenes.Run(2.5f);
		Assert.Equal(4, G("EnemyCar").rigidbody.drag);
		Scenes.Run(1.5f);
		Assert.Null(G("EnemyCar"));
		Assert.Equal("Level1", Application.loadedLevelName);
	}

	[Fact]
	public void ASlowHitLeavesTheEnemyCarRunning() {
		Open("Level1");
		Scenes.Run(0);
		Ram(5);
		Assert.False(G("Smoke").activeInHierarchy);
		Assert.Equal(2, Gameplay.Targets);
	}

	[Fact]
	public void FinishingALevelStoresItsNumberAndOpensTheNext() {
		// Level12 tests the number taken from the scene name; parking and then ramming clear both
		// targets.
		Open("Level12");
		Scenes.Run(0);
		Scenes.Drive(10, 3);
		Scenes.Run(1);
		Ram(20);
		Scenes.Run(3);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(12, PlayerPrefs.GetInt("LevelCompleted"));
		Scenes.Run(0);
		Assert.True(Enabled("Level13"));
		Assert.False(Enabled("Level14"));
	}

	[Fact]
	public void LevelCompletedIsNeverLowered() {
		Open("Level1");
		PlayerPrefs.SetInt("LevelCompleted", 5);
		Scenes.Run(0);
		// With one target left, ramming alone completes level 1, and that must not lower the
		// stored 5.
		Gameplay.Targets = 1;
		Ram(20);
		Scenes.Run(3);
		Assert.Equal("LevelSelect", Application.loadedLevelName);
		Assert.Equal(5, PlayerPrefs.GetInt("LevelCompleted"));
	}

	[Fact]
	public void ChaseCameraStaysBehindAndAboveTheCar() {
		Open("Level1");
		T("backoy").eulerAngles = new Vector3(0, 90, 0);
		Scenes.Run(3);
		var cam = T("Main CameraM");
		Near(-15, cam.position.x);
		Near(5.5f, cam.position.y);
		Near(0, cam.position.z);
		Near(90, cam.eulerAngles.y);
	}

	[Fact]
	public void TravelCameraSwingsBehindTheDirectionOfTravel() {
		Open("Level1");
		var car = G("backoy");
		car.rigidbody.velocity = new Vector3(10, 0, 0);
		Scenes.Run(3);
		var cam = T("Main CameraA");
		Near(90, cam.eulerAngles.y);
		Near(car.transform.position.x - 15, cam.position.x);
		car.rigidbody.velocity = new Vector3(0, 0, 0.5f);
		Scenes.Run(2);
		Near(90, cam.eulerAngles.y);
		var at = cam.position;
		cam.GetComponent<PlayerCameraATM>().target = null;
		Scenes.Run(1);
		Assert.Equal(at, cam.position);
	}

	[Fact]
	public void BayLabelFacesTheEnabledCameraAndGrowsNearTheBay() {
		Open("Level1");
		Scenes.Run(1);
		var label = T("Label");
		// The sum is 0 only when both angles are 0, since eulerAngles are kept between 0 and 360.
		Assert.Equal(0, label.eulerAngles.x + label.eulerAngles.z);
		Assert.Equal(0, T("LabelTween").localScale.x);
		T("backoy").position = new Vector3(0, 0.5f, 20);
		Scenes.Run(2);
		Near(1, T("LabelTween").localScale.x);
		Near(5, T("LabelTween").position.y);
		Near(180, label.eulerAngles.y, 1);
		// Swaps the enabled camera and stops the chase script, so Main CameraM stays at (20, 3,
		// 30), due +x of the label, and looking that way gives a heading of 90.
		G("Main CameraA").GetComponent<Camera>().enabled = false;
		G("Main CameraM").GetComponent<Camera>().enabled = true;
		G("Main CameraM").GetComponent<PlayerCamera>().enabled = false;
		T("Main CameraM").position = new Vector3(20, 3, 30);
		T("backoy").position = new Vector3(0, 0.5f, 0);
		Scenes.Run(2);
		Near(90, label.eulerAngles.y, 1);
		Assert.Equal(0, T("LabelTween").localScale.x);
	}

	[Fact]
	public void ArrowPointsAtTheBay() {
		Open("Level1");
		T("Arrow").position = new Vector3(10, 3, 0);
		Scenes.Run(0);
		// The bay is at (0, 0.5, 30) and the arrow at (10, 3, 0), so the unit direction is (-10,
		// -2.5, 30) divided by about 31.72. Comparing two-decimal strings absorbs rounding in the
		// angle maths.
		Vector3 d = T("ParkingBay").position - T("Arrow").position, f = T("Arrow").forward;
		d = d / d.magnitude;
		Assert.Equal(d.ToString(), f.ToString());
	}

	[Fact]
	public void ShadowLiesUnderTheCarWithItsHeading() {
		Open("Level1");
		T("backoy").position = new Vector3(3, 0.5f, 7);
		T("backoy").eulerAngles = new Vector3(0, 45, 0);
		Scenes.Run(0);
		Assert.Equal("(3.00, 0.00, 7.00)", T("Shadow").position.ToString());
		Assert.Equal(45, T("Shadow").eulerAngles.y);
	}

	[Fact]
	public void BarrierRisesAfterFortyFramesDownTo325() {
		Open("Level1");
		// Frames are stepped one at a time to stop just short of the fortieth.
		for (int i = 0; i < 39; i++) Engine.Frame(1 / 60f);
		Assert.Equal(359, T("Barrier").eulerAngles.x);
		Scenes.Run(1);
		Near(349, T("Barrier").eulerAngles.x);
		Scenes.Run(4);
		Assert.InRange(T("Barrier").eulerAngles.x, 324.8f, 325);
	}

	[Fact]
	public void SignStepsThroughItsAnglesAfterTheHold() {
		Open("Level1");
		Scenes.Run(0.5f);
		Assert.Equal(45, T("Sign").eulerAngles.y);
		Scenes.Run(2);
		Assert.Equal(90, T("Sign").eulerAngles.y);
		Scenes.Run(2);
		Assert.Equal(180, T("Sign").eulerAngles.y);
	}

	[Fact]
	public void FpsHudShowsTheRateInItsColour() {
		Open("Level1");
		// The expected readings are frames divided by time: 36 frames in 0.6 s gives 60, and 6
		// frames of 0.2 s, 1.2 s in all, gives 5.
		Scenes.Run(0.6f);
		var text = G("FPS").GetComponent<GUIText>();
		Assert.Equal("60.00 FPS", text.text);
		Assert.Equal(Color.green, text.material.color);
		for (int i = 0; i < 6; i++) Engine.Frame(0.2f);
		Assert.Equal("5.00 FPS", text.text);
		Assert.Equal(Color.red, text.material.color);
	}

	[Fact]
	public void FpsHudWithoutGuiTextLogsAndStops() {
		// Scenes builds nothing for MainMenu, so the HUD sits alone with no GUIText on its object.
		Open("MainMenu");
		var hud = new GameObject("HUD").AddComponent<HUDFPS>();
		Scenes.Run(0);
		Assert.False(hud.enabled);
		Assert.Contains("UtilityFramesPerSecond needs a GUIText component!", output.ToString());
	}

	[Fact]
	public void LoadingScreenDrawsOnlyWhileALevelLoadsAndOutlivesIt() {
		Open("MainMenu");
		new GameObject("LoadingScreen").AddComponent<LoadingScreen>().loadingTexture = new Texture { name = "blank" };
		Scenes.Run(0.5f);
		Assert.DoesNotContain("draw", output.ToString());
		// Run(0)'s single frame calls OnGUI while this load is still pending, and only then builds
		// Level1 and clears unkept objects. The screen must therefore draw and survive the clear.
		Application.LoadLevel("Level1");
		Scenes.Run(0);
		Assert.Contains("draw blank", output.ToString());
		Assert.NotNull(G("LoadingScreen"));
	}

	[Fact]
	public void SkyMeshIsTurnedInsideOutOnEverySubmesh() {
		Open("Level1");
		var mesh = G("Sky").GetComponent<MeshFilter>().mesh;
		Scenes.Run(0);
		// Reversing flips each normal (z 1 to -1, x -1 to 1, z -1 to 1) and swaps the first two
		// indices of each triangle: 0,1,2 becomes 1,0,2 and 2,1,0 becomes 1,2,0.
		Assert.Equal(new[] { -1f, 1f, 1f }, new[] { mesh.normals[0].z, mesh.normals[1].x, mesh.normals[2].z });
		Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
		Assert.Equal(new[] { 1, 2, 0 }, mesh.GetTriangles(1));
	}

	[Fact]
	public void CarLogsWhatItHitsAndCollisionForTheGround() {
		Open("Level1");
		Scenes.Run(0);
		// The car's bottom at 0 meets the floor's top in the first frame, so Floor followed by a
		// collision line is expected at once. The ram must log EnemyCar without that second line.
		Assert.Contains("Floor" + Environment.NewLine + "collision", output.ToString());
		Ram(20);
		Assert.Contains("EnemyCar" + Environment.NewLine, output.ToString());
		Assert.DoesNotContain("EnemyCar" + Environment.NewLine + "collision", output.ToString());
	}
}

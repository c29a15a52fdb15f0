/*
 * Each test loads a scene through the console host, sends it player commands such as clicks,
 * drags, waits, moves, trigger entries and key presses, and then asserts on object state or on the
 * text the commands return. HostTest keeps the current host in a field. Start replaces that host,
 * and Run and the lookup helpers read it, so a test must create a host before it calls Run. xUnit
 * builds a new instance for each test, and the base constructor resets three static game fields,
 * so held objects, mirror state and the endgame flag do not carry from one test into the next.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The scripts share static fields and the stand-in's scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the console host as a player would.
public abstract class HostTest {
	/// <summary>
	/// This is the host that Run sends commands to. Start replaces it, and a test may also assign a
	/// new one directly.
	/// </summary>
	protected Host host;

	/// <summary>
	/// The resets are needed because these statics live for the whole test process, not for one
	/// host.
	/// </summary>
	protected HostTest () {
		MirrorTrigger.reflected = false;
		GetObj.currentObject = string.Empty;
		GUIManager.ENDGAME = 0;
	}

	/// <summary>
	/// Frame is called once before any command, so the scene has already had a frame when the first
	/// command arrives. The method returns the joined output of the commands.
	/// </summary>
	protected string Start (string scene, params string[] commands) {
		host = new Host(scene);
		host.Frame();
		return Run(commands);
	}

	/// <summary>
	/// Commands run in order on the current host, and their outputs are joined with newlines so one
	/// search covers them all. With no commands the result is an empty string.
	/// </summary>
	protected string Run (params string[] commands) {
		return string.Join("\n", commands.Select(host.Run));
	}

	protected static T Get<T> (string name) where T : Component {
		return Host.Find(name).GetComponent<T>();
	}

	/// <summary>
	/// Returns the face index of the cube. Tests expect values from 0 to 3; for example, one left
	/// drag from the start gives 1.
	/// </summary>
	protected static int Face () {
		return Get<rotateCube>("face").currentFace;
	}

	/// <summary>
	/// Takes the number from the last "Timer: &lt;n&gt;" in the output and parses it with the
	/// invariant culture, so the dot is the decimal separator on any locale. For "Timer:
	/// 7.0\nTimer: 6.98" it returns 6.98. If no timer appears, Last throws.
	/// </summary>
	protected static float Timer (string output) {
		return float.Parse(Regex.Matches(output, @"Timer: ([\d.]+)").Last().Groups[1].Value, CultureInfo.InvariantCulture);
	}

}

// One test a job of JOBS.md.
public class JobTests : HostTest {
	[Fact]
	public void MenuButtonsShowCreditsPlayAndQuit () {
		Start("Menu");
		Assert.True(Screen.showCursor);
		Run("click credits");
		Assert.True(Host.Find("Credits").activeSelf);
		Assert.False(Host.Find("Main Menu").activeSelf);
		// Back must restore the main menu, and the setting click that follows must leave it
		// showing.
		Run("click back", "click setting");
		Assert.True(Host.Find("Main Menu").activeSelf);
		Assert.False(Host.Find("Credits").activeSelf);
		Assert.StartsWith("[Level1]", Run("click play"));
		// Escape is checked on a new menu host, because the play click has already moved the first
		// host to Level1.
		Start("Menu", "key Escape");
		Assert.True(host.Quit);
	}

	[Fact]
	public void TitleGrowsBouncesAndSettlesOnMaxScale () {
		Start("Menu", "wait 0.4");
		Transform title = Host.Find("Title").transform;
		Assert.Equal(new Vector3(0, -3, 0), title.localPosition);
		List<float> scales = new List<float>();
		// Thirty frames of the title's x scale are sampled after 0.4 s. The first sample above
		// 1.05 must come after the first frame, and a later sample must dip below 0.95.
		for (int i = 0; i < 30; i++) {
			host.Frame();
			scales.Add(title.localScale.x);
		}
		int peak = scales.FindIndex(scale => scale > 1.05f);
		Assert.InRange(peak, 1, 29);
		Assert.Contains(scales.Skip(peak), scale => scale < 0.95f);
		// One more second must leave the title at its resting height with exactly unit scale.
		Run("wait 1");
		Assert.Equal(new Vector3(0, 2, 0), title.localPosition);
		Assert.Equal(new Vector3(1, 1, 1), title.localScale);
	}

	[Fact]
	public void DraggingTurnsTheCubeAndReportsTheFace () {
		// The second drag arrives while the first turn is still running and must be ignored. The
		// face ends at 90 degrees, which is face 1, not 180.
		Start("Level1", "drag face left", "drag face left", "wait 1");
		Assert.Equal(90, Get<Transform>("face").localEulerAngles.y);
		Assert.Equal(1, Face());
		Assert.Equal("music sad", Get<Level1Manager>("Level1Manager").audiosource.clip.name);
		// Turning the body to 270 must neither change the face index nor start another track, so
		// no "plays" line appears.
		Assert.DoesNotContain("plays", Run("drag body right", "wait 1"));
		Assert.Equal(270, Get<Transform>("body").localEulerAngles.y);
		Assert.Equal(1, Face());
	}

	[Fact]
	public void TheSadFaceBringsTheRainAndTheOthersStopIt () {
		Start("Level1", "drag face left", "wait 1");
		Level1Manager manager = Get<Level1Manager>("Level1Manager");
		// The sad face switches the sky and saturation, both rains, the rain collider, motion blur
		// and the big fire, and it disables jumping.
		Assert.Equal("sky sad", Get<Skybox>("Testa").material.name);
		Assert.Equal(0.3f, Get<ColorCorrectionCurves>("Testa").saturation);
		Assert.NotNull(GameObject.Find("SoftRain"));
		Assert.NotNull(GameObject.Find("HeavyRain"));
		Assert.True(manager.rainCollider.enabled);
		Assert.True(manager.motionBlur.enabled);
		Assert.NotNull(GameObject.Find("FireBig"));
		Assert.False(manager.PlayerMotor.jumping.enabled);
		// Turning back to face 0 reverses each of these and swaps the big fire for the small one.
		Run("drag face right", "wait 1");
		Assert.Equal("music happy", manager.audiosource.clip.name);
		Assert.Null(GameObject.Find("SoftRain"));
		Assert.Null(GameObject.Find("HeavyRain"));
		Assert.False(manager.rainCollider.enabled);
		Assert.False(manager.motionBlur.enabled);
		Assert.NotNull(GameObject.Find("FireSmall"));
		Assert.Null(GameObject.Find("FireBig"));
		Assert.True(manager.PlayerMotor.jumping.enabled);
	}

	[Fact]
	public void TheAngryFaceCountsDownToGameOver () {
		// Two right drags go from 0 to 3 and then to 2. After 3 s the last timer reads about 7.
		Start("Level1", "drag face right", "wait 1", "drag face right", "wait 1");
		Assert.Equal(2, Face());
		Assert.InRange(Timer(Run("wait 3")), 6.9f, 7.1f);
		// Leaving face 2 and coming back restarts the countdown, so the timer reads 9.9 to 10
		// instead of continuing down from about 7.
		Run("drag face left", "wait 1", "drag face right");
		Assert.InRange(Timer(Run("wait 1")), 9.9f, 10);
		// After ten more seconds no timer lines appear and the face is back at 0.
		Assert.DoesNotContain("Timer", Run("wait 10"));
		Assert.Equal(0, Face());
	}

	[Fact]
	public void FallingPlaysItsSoundOnceThenRestartsAtTheStart () {
		// At y -11 on the sad face exactly one "fall" line appears in 1.5 s. At y -21 the player
		// returns to (0,1,0) and the face returns to 0.
		string output = Start("Level1", "drag face left", "wait 1", "move 3 -11 0", "wait 1.5");
		Assert.Single(Regex.Matches(output, "fall"));
		Run("move 3 -21 0");
		Assert.Equal(new Vector3(0, 1, 0), Host.Find("Player").transform.position);
		Assert.Equal(0, Face());
	}

	[Fact]
	public void SpaceStepsIntoTheMirrorAndOutAgain () {
		Assert.Contains("MirrorIn [MirrorKeyTop]", Start("Level1", "enter Trigger"));
		CharacterMotor motor = Get<CharacterMotor>("Player");
		Assert.False(motor.jumping.enabled);
		string output = Run("key Space");
		// Space switches to the mirror view at 800x600. It shows the cursor and the mirror camera,
		// turns off the main camera, controller, mouse look and motor, and places the player at
		// (5,1,-1) facing 180 degrees.
		Assert.Contains("MirrorOut [MirrorKeyBottom] width 800 height 600", output);
		Assert.Contains("icon happy [Icons] width 800 height 600", output);
		Assert.True(Screen.showCursor);
		Assert.True(Host.Find("MirrorCamera").activeSelf);
		Assert.False(Get<Camera>("Testa").enabled);
		Assert.False(Get<CharacterController>("Player").enabled);
		Assert.False(Get<MouseLook>("Testa").enabled);
		Assert.False(motor.enabled);
		Transform player = Host.Find("Player").transform;
		Assert.Equal(new Vector3(5, 1, -1), player.position);
		Assert.Equal(180, player.localEulerAngles.y);
		// The instruction is still showing at 3.9 s and is gone by 4.1 s.
		Run("wait 3.9");
		Assert.True(Host.Find("Instruction").activeSelf);
		Run("wait 0.2");
		Assert.False(Host.Find("Instruction").activeSelf);
		Run("key Space");
		Assert.False(Host.Find("MirrorCamera").activeSelf);
		Assert.True(Get<Camera>("Testa").enabled);
		Assert.True(motor.enabled);
		Run("leave Trigger");
		Assert.True(motor.jumping.enabled);
		// A new Level1 host, with the mirror turned before its first frame, must still leave
		// MirrorPos at 180 degrees.
		host = new Host("Level1");
		Host.Find("Mirror").transform.localEulerAngles = new Vector3(0, 90, 0);
		host.Frame();
		Assert.Equal(180, Host.Find("MirrorPos").transform.localEulerAngles.y);
	}

	[Fact]
	public void TheBucketGoesIntoTheHands () {
		// Picking up parents the bucket to the hands at their position, disables its collider and
		// records it as the held object.
		Assert.Contains("pick-up", Start("Level1", "enter Secchio"));
		GameObject bucket = Host.Find("Secchio");
		Assert.Same(Host.Find("Hands").transform, bucket.transform.parent);
		Assert.Equal(Host.Find("Hands").transform.position, bucket.transform.position);
		Assert.False(bucket.collider.enabled);
		Assert.Equal("Secchio", GetObj.currentObject);
		// After the player moves and turns to 90 degrees, within 0.02 s the sensor must be enabled
		// and the bucket must follow to 90 degrees, to three decimal places.
		Run("move 0 1 0");
		Host.Find("Player").transform.localEulerAngles = new Vector3(0, 90, 0);
		Run("wait 0.02");
		Assert.True(Host.Find("Sensor").collider.enabled);
		Assert.Equal(90, bucket.transform.rotation.eulerAngles.y, 3);
	}

	[Fact]
	public void RainFillsTheBucketThatPutsOutTheSmallFire () {
		// Half a second of rain on the sad face leaves the water between -0.2 and -0.1. By 1.1 s
		// it reaches 0, from the empty level of -0.3.
		Start("Level1", "enter Secchio", "drag face left", "wait 1", "enter RainZone", "wait 0.5");
		Transform water = Host.Find("Water").transform;
		Assert.InRange(water.localPosition.y, -0.2f, -0.1f);
		Run("wait 0.6", "leave RainZone");
		Assert.Equal(0, water.localPosition.y);
		// On face 0, 1.1 s in the fire zone empties the water back to -0.3, stops the flames,
		// opens the frame, and removes the door and the bucket, which clears the held object.
		Run("drag face right", "wait 1", "enter FireZone");
		string output = Run("wait 1.1");
		Assert.Equal(-0.3f, water.localPosition.y);
		Assert.False(Get<ParticleEmitter>("Flames").emit);
		Assert.Equal("Open", Get<Animation>("DoorFrame").playing);
		Assert.Null(Host.Find("Door"));
		Assert.Null(Host.Find("Secchio"));
		Assert.Equal(string.Empty, GetObj.currentObject);
		Assert.Contains("open", output);
	}

	[Fact]
	public void ThePictureTurnsTheFaceSadOncePerApproach () {
		// The picture turns the face sad only once while the player stays near it. Only leaving
		// and entering again triggers it again.
		Start("Level1", "enter Picture", "wait 1.1");
		Assert.Equal(1, Face());
		Run("drag face right", "wait 1");
		Assert.Equal(0, Face());
		Run("leave Picture", "enter Picture", "wait 1.1");
		Assert.Equal(1, Face());
	}

	[Fact]
	public void TheSoundZonePlaysOncePerEntry () {
		// Two entries without a leave produce one "step". A leave followed by an entry plays it
		// again.
		Start("Level1", "wait 0.5");
		Assert.Single(Regex.Matches(Run("enter SoundZone", "wait 1", "enter SoundZone", "wait 1"), "step"));
		Assert.Contains("step", Run("leave SoundZone", "enter SoundZone"));
	}

	[Fact]
	public void Level2FacesOpenWallsHolesAndDoors () {
		// Each left drag moves one face: face 1 opens the doors and starts the rain, face 2 shows
		// both walls and disables Tappo, and face 3 hides Wall1 again and enables Tappo.
		Start("Level2");
		Assert.Equal(4, Get<Animation>("Door1")["Loop"].speed);
		Assert.Equal(4, Get<Animation>("Door2")["Loop"].speed);
		Assert.False(Get<MeshRenderer>("Wall1").enabled);
		Run("drag face left", "wait 1");
		Assert.False(Host.Find("Door1").collider.enabled);
		Assert.False(Host.Find("Door2").collider.enabled);
		Assert.NotNull(GameObject.Find("SoftRain"));
		Run("drag face left", "wait 1");
		Assert.True(Host.Find("Door1").collider.enabled);
		Assert.True(Get<MeshRenderer>("Wall1").enabled);
		Assert.True(Get<MeshRenderer>("Wall2").enabled);
		Assert.False(Host.Find("Tappo").collider.enabled);
		Run("drag face left", "wait 1");
		Assert.False(Get<MeshRenderer>("Wall1").enabled);
		Assert.True(Host.Find("Tappo").collider.enabled);
		Assert.False(Get<MeshRenderer>("HolePlane").enabled);
		// Falling to y -21 makes HolePlane visible.
		Run("move 0 -21 0");
		Assert.True(Get<MeshRenderer>("HolePlane").enabled);
	}

	[Fact]
	public void TheExitDoorOpensInTheHappyFace () {
		Assert.Contains("open", Start("Level2", "enter ExitDoor"));
		Assert.Equal("C4D Animation Take", Get<Animation>("ExitDoor").playing);
		Assert.False(Host.Find("ObstacleCollider").collider.enabled);
	}

	[Fact]
	public void PlatformsHideForOneToFiveSecondsAndShowForOne () {
		Start("Level2");
		MeshRenderer platform = Get<MeshRenderer>("Platform1");
		List<bool> shown = new List<bool>();
		// 700 frames of visibility become a string of 1s and 0s. Every shown run except the last,
		// which the loop may cut short, lasts 50 or 51 frames. Hidden runs other than the first
		// and last must last Interval seconds, within 0.03.
		for (int i = 0; i < 700; i++) {
			host.Frame();
			shown.Add(platform.enabled);
		}
		string runs = string.Concat(shown.Select(on => on ? '1' : '0'));
		float interval = Get<Platform>("Platform1").Interval;
		Assert.InRange(interval, 1, 5);
		Assert.All(Regex.Matches(runs, "1+").SkipLast(1), on => Assert.InRange(on.Length, 50, 51));
		Assert.All(Regex.Matches(runs, "0+").Skip(1).SkipLast(1), off => Assert.InRange(off.Length * Host.DeltaTime, interval - 0.03f, interval + 0.03f));
	}

	[Fact]
	public void ExitsLeadOnAndEscapeGoesBackToTheMenu () {
		// An exit in Level1 loads Level2, and the Level2 exit opens the menu on its credits panel.
		// Escape in Level1 opens the menu on its main panel.
		Assert.StartsWith("[Level2]", Start("Level1", "enter Exit"));
		Assert.StartsWith("[Menu]", Run("enter Exit"));
		Assert.True(Host.Find("Credits").activeSelf);
		Assert.False(Host.Find("Main Menu").activeSelf);
		Assert.StartsWith("[Menu]", Start("Level1", "key Escape"));
		Assert.True(Host.Find("Main Menu").activeSelf);
		Assert.False(Host.Find("Credits").activeSelf);
	}

	[Fact]
	public void TheWaterGetsItsOwnRenderQueue () {
		Start("Level1");
		// Reading material gives the water its own material copy with queue 3000, while the shared
		// material keeps 2000.
		MeshRenderer water = Get<MeshRenderer>("Water");
		Assert.Equal(3000, water.material.renderQueue);
		Assert.Equal(2000, water.sharedMaterial.renderQueue);
	}
}

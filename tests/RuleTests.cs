/*
 * Checks the rules the job tests rely on: face angles wrapping through 0 and 360, sounds
 * restarting, the checkpoint return, bucket filling, and the exit door's face condition. Each test
 * sets up its case with host commands and then asserts on object state or output.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the console host.
public class RuleTests : HostTest {
	[Fact]
	public void TheCubeWrapsThroughZeroAndThreeSixty () {
		// A right drag passes 300 to 330 degrees at half time and lands on 270, which is face 3. A
		// left drag lands on 360, which is face 0, and the next left drag passes 30 to 60 on the
		// way to face 1.
		Start("Level1", "drag face right", "wait 0.5");
		Transform face = Host.Find("face").transform;
		Assert.InRange(face.localEulerAngles.y, 300, 330);
		Run("wait 0.5");
		Assert.Equal(270, face.localEulerAngles.y);
		Assert.Equal(3, Face());
		Run("drag face left", "wait 1");
		Assert.Equal(360, face.localEulerAngles.y);
		Assert.Equal(0, Face());
		Run("drag face left", "wait 0.5");
		Assert.InRange(face.localEulerAngles.y, 30, 60);
		Run("wait 0.5");
		Assert.Equal(1, Face());
	}

	[Fact]
	public void TheSameSoundRestartsOnlyOnceItHasFinished () {
		Start("Level1", "wait 0.5");
		// Re-entering while the step is still playing adds no line. After 0.5 s it plays again.
		Assert.Single(Regex.Matches(Run("enter SoundZone", "leave SoundZone", "enter SoundZone"), "step"));
		Assert.Contains("step", Run("wait 0.5", "leave SoundZone", "enter SoundZone"));
	}

	[Fact]
	public void GameOverReturnsToTheLastCheckpointWithItsRotation () {
		// The mirror stores a checkpoint at (5,1,-1) facing 180. The fall restores both, even
		// though the rotation was zeroed first.
		Start("Level1", "enter Trigger", "key Space", "key Space", "leave Trigger", "move 0 1 0");
		Transform player = Host.Find("Player").transform;
		player.localEulerAngles = Vector3.zero;
		Run("move 0 -21 0");
		Assert.Equal(new Vector3(5, 1, -1), player.position);
		Assert.Equal(new Vector3(0, 180, 0), player.localEulerAngles);
	}

	[Fact]
	public void WaterFillsOnlyAHeldBucketAndABigFireOnlySpendsIt () {
		// Rain does not fill an unheld bucket. A held one fills, but the big fire only empties it,
		// leaving the door, the frame and the held bucket as they were.
		Start("Level1", "drag face left", "wait 1", "enter RainZone", "wait 1.1");
		Transform water = Host.Find("Water").transform;
		Assert.Equal(-0.3f, water.localPosition.y);
		Run("leave RainZone", "enter Secchio", "enter RainZone", "wait 1.1", "leave RainZone", "enter FireZone", "wait 1.1");
		Assert.Equal(-0.3f, water.localPosition.y);
		Assert.NotNull(Host.Find("Door"));
		Assert.Null(Get<Animation>("DoorFrame").playing);
		Assert.Equal("Secchio", GetObj.currentObject);
	}

	[Fact]
	public void TheExitDoorStaysShutInTheOtherFaces () {
		// On face 1 the door neither plays nor opens, and ObstacleCollider stays enabled.
		Assert.DoesNotContain("open", Start("Level2", "drag face left", "wait 1", "enter ExitDoor"));
		Assert.Null(Get<Animation>("ExitDoor").playing);
		Assert.True(Host.Find("ObstacleCollider").collider.enabled);
	}
}

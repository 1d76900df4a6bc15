/*
 * Drives the tractor and truck levels through host commands and checks stops, cargo, lives,
 * trolley coupling and wheel visuals. At a stop the ScreenFader image fades out, Cargo0 appears,
 * and then steering and physics come back. Pushing a cargo item far away counts as losing it. The
 * timings chain together: 1.6 s to register a stop, about 2 s more to load, and 3.6 s to deliver
 * at the next stop.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CargoLevelTests : HostTest
{
	/// <summary>
	/// This is the fader image's alpha; a higher value means a more opaque overlay.
	/// </summary>
	static float Fade => Find ("ScreenFader").GetComponent<Image> ().color.a;
	static bool Kinematic (string vehicle) => Find (vehicle).GetComponent<Rigidbody> ().isKinematic;

	[Fact]
	public void ATractorStopFadesOutLoadsTheGoodsAndFadesBackIn ()
	{
		Run ("load Level2", "wait 0.1", "move Tractor 0 0 100", "wait 1.6");
		Assert.True (Kinematic ("Tractor"));
		Assert.Null (Find ("Steering"));
		float dimmer = Fade;
		Run ("wait 0.1");
		// Alpha grows over 0.1 s, so the screen is fading out while the goods load.
		Assert.True (Fade > dimmer);
		Assert.Equal ("Stop2", Find ("Trigger").transform.parent.name);
		// Two seconds after the stop the cargo exists and control is back; the fade in then starts
		// and brings alpha below 1.
		Run ("wait 1.9");
		Assert.NotNull (Find ("Cargo0"));
		Assert.NotNull (Find ("Steering"));
		Assert.False (Kinematic ("Tractor"));
		Run ("wait 0.1");
		Assert.True (Fade < 1);
		// Waiting 3.6 s at the next stop delivers the cargo, so Cargo0 is gone.
		Run ("move Tractor 100 0 100", "wait 3.6");
		Assert.Null (Find ("Cargo0"));
		// The win screen at the final stop comes after the 1.6 s arrival, but within 2 s more.
		Run ("move Tractor 100 0 200", "wait 1.6");
		Assert.Null (Find ("Win"));
		Run ("wait 2");
		Assert.NotNull (Find ("Win"));
	}

	[Fact]
	public void TheTruckLoadsTheCargoGroupThatIsItsChildCountLessTwo ()
	{
		Run ("load Level3", "wait 0.1");
		// Level 3 brings its own Main Camera and Trucks object on top of the shared interface
		// objects.
		foreach (var name in new [] { "Canvas", "CanvasCam", "EventSystem", "Ground Material Manager", "Main Camera", "Trucks", "UIController" })
			Assert.NotNull (Find (name));
		Run ("move Truck 0 0 100", "wait 1.6");
		Assert.True (Kinematic ("Truck"));
		Run ("wait 2");
		Assert.Equal ("Cargo", Find ("Cargo0").transform.parent.name);
		Assert.False (Kinematic ("Truck"));
		Run ("move Truck 100 0 100", "wait 3.6");
		Assert.Null (Find ("Cargo0"));
	}

	[Theory]
	[InlineData ("Level2", "Tractor", "wait 0.8")]
	[InlineData ("Level3", "Truck", "wait 1.8")]
	public void LostCargoAndCrashesCostLivesAndLoseAtZero (string level, string vehicle, string beforeItIsDestroyed)
	{
		// After loading at the first stop, Cargo0 is pushed 50 units back, which loses it and
		// takes a life at once, 5 to 4.
		Run ("load " + level, "wait 0.1", $"move {vehicle} 0 0 100", "wait 3.6", "move Cargo0 0 0 -50", "wait 0.1");
		Assert.Equal ("4", Find ("life").GetComponent<Text> ().text);
		// How long the lost item lasts depends on the level: it is still there 0.9 s after the
		// push on Level2, or 1.9 s on Level3, and gone 0.2 s later.
		Run (beforeItIsDestroyed);
		Assert.NotNull (Find ("Cargo0"));
		Run ("wait 0.2");
		Assert.Null (Find ("Cargo0"));
		Assert.Contains ("sound crash", Run ($"move {vehicle} 50 0 0", "wait 0.1"));
		Assert.Equal ("3", Find ("life").GetComponent<Text> ().text);
		// Three crashes 2 s apart take the lives from 3 to 0, and the lose screen follows a 2 s
		// wait.
		for (int i = 0; i < 3; i++)
			Run ($"move {vehicle} 0 0 0", "wait 2", $"move {vehicle} 50 0 0", "wait 0.1");
		Assert.Equal ("0", Find ("life").GetComponent<Text> ().text);
		Run ("wait 2");
		Assert.NotNull (Find ("Lose"));
	}

	[Fact]
	public void OneLostItemLosesThePickUpTwoSecondsLater ()
	{
		// On Level4 a single lost item is enough: the lose screen appears between 1.9 and 2.1 s
		// after the push.
		Run ("load Level4", "wait 0.1", "move Truck 0 0 100", "wait 3.6", "move Cargo0 0 0 -50", "wait 1.9");
		Assert.Null (Find ("Lose"));
		Run ("wait 0.2");
		Assert.NotNull (Find ("Lose"));
	}

	[Fact]
	public void TheTractorCouplesTheTrolleyOnce ()
	{
		// Driving the tractor to 20 0 0 couples the trolley: the joint holds its rigidbody, which
		// is dynamic, uses gravity and has no parent.
		Run ("load Level2", "wait 0.1", "move Tractor 20 0 0", "wait 0.1");
		var joint = Find ("Tractor").GetComponent<CharacterJoint> ();
		var trolley = Find ("Trolley").GetComponent<Rigidbody> ();
		Assert.Same (trolley, joint.connectedBody);
		Assert.False (trolley.isKinematic);
		Assert.True (trolley.useGravity);
		Assert.Null (trolley.transform.parent);
		// The test clears the joint by hand and waits, and the coupling is not made again, so it
		// happens only once.
		joint.connectedBody = null;
		Run ("wait 0.5");
		Assert.Null (joint.connectedBody);
	}

	[Fact]
	public void TheVisualWheelsFollowTheTyresFromThreeSecondsOn ()
	{
		// The wheels keep their rest angle until 3 s. After that the back wheels, WL and WR read
		// 30 degrees and the right front wheel reads 60.
		Run ("load Level2", "wait 2.9");
		Assert.Equal (0f, Find ("WL").transform.eulerAngles.x);
		Run ("wait 0.2");
		foreach (var wheel in new [] { "LB_Wheel_LOD2", "RB_Wheel_LOD2", "WL", "WR" })
			Assert.Equal (30f, Find (wheel).transform.eulerAngles.x, 2);
		Assert.Equal (60f, Find ("RF_Wheel_LOD2").transform.eulerAngles.x, 2);
		// Turning BTire_FL to 10 degrees makes LF_Wheel_LOD2 match it one frame later.
		Find ("BTire_FL").transform.rotation = Quaternion.Euler (10, 0, 0);
		Run ("wait 0.1");
		Assert.Equal (10f, Find ("LF_Wheel_LOD2").transform.eulerAngles.x, 2);
	}
}

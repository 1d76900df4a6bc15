/*
 * Plays the bus level and the level selection through text commands sent with Run, then checks the
 * scene through Find, UI text, the bus rigidbody and PlayerPrefs. The HostTest constructor resets
 * the engine before every test, so each test starts from nothing and its waits add up in order.
 * Fixed bus positions drive the route: 0 0 100 reaches the first stop, 100 0 100 the second, 100 0
 * 200 the last, and 50 0 0 an obstacle.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BusLevelTests : HostTest
{
	static string Text (string name) => Find (name).GetComponent<Text> ().text;
	static bool Kinematic => Find ("Bus").GetComponent<Rigidbody> ().isKinematic;
	/// <summary>
	/// Looks at the group's first two children and returns the one that is active, or null when
	/// neither is; SingleOrDefault throws if both are active, so two walkers showing at once also
	/// fails the test.
	/// </summary>
	static Transform Walker (string group) => Enumerable.Range (0, 2).Select (Find (group).transform.GetChild).SingleOrDefault (p => p.gameObject.activeSelf);

	[Fact]
	public void CanvasInstatiatorPutsTheInterfaceInAndTheCountdownRuns ()
	{
		Run ("load Level1", "wait 0.1");
		foreach (var name in new [] { "Canvas", "CanvasCam", "EventSystem", "Ground Material Manager", "UIController" })
			Assert.NotNull (Find (name));
		Assert.Equal ("5", Text ("life"));
		// The countdown starts at 90 s shown as minutes:seconds, so one more second turns 1:30
		// into 1:29.
		Assert.Equal ("1:30", Text ("time"));
		Run ("wait 1");
		Assert.Equal ("1:29", Text ("time"));
	}

	[Fact]
	public void AStopFreezesTheBusWhileAPassengerWalksAndTargetsTheNextStop ()
	{
		// Staying at the stop for 1.6 s is enough to register it; LeavingAStopEarlyCancelsIt shows
		// that 1.4 s is not.
		Run ("load Level1", "wait 0.1", "move Bus 0 0 100", "wait 1.6");
		Assert.True (Kinematic);
		Assert.Null (Find ("Steering"));
		Assert.True (Walker ("PassengersOut").localPosition.x < 0);
		Assert.NotNull (Find ("PassengerCamera"));
		var stop = Find ("Stop1").transform;
		Assert.False (stop.GetChild (0).gameObject.activeSelf || stop.GetChild (2).gameObject.activeSelf);
		Assert.False (Find ("Map Sprites").transform.GetChild (0).gameObject.activeSelf);
		// The trigger has moved under Stop2 and the arrow points 45 degrees toward it.
		Assert.Equal ("Stop2", Find ("Trigger").transform.parent.name);
		Assert.Equal (45f, Find ("arrow").transform.eulerAngles.y, 2);
		// Only about 1.7 s have passed since the 1:30 start, so reaching the stop added roughly 30
		// s to the clock.
		Assert.Equal ("1:59", Text ("time"));
		// Four seconds later the passenger has finished walking, and steering and physics are
		// back.
		Run ("wait 4");
		Assert.Null (Walker ("PassengersOut"));
		Assert.Null (Find ("PassengerCamera"));
		Assert.NotNull (Find ("Steering"));
		Assert.False (Kinematic);
		Run ("move Bus 100 0 100", "wait 1.6");
		Assert.NotNull (Walker ("PassengersIn"));
		Assert.True (Kinematic);
		Assert.Equal ("Stop3", Find ("Trigger").transform.parent.name);
	}

	[Fact]
	public void LeavingAStopEarlyCancelsIt ()
	{
		// The bus leaves after 1.4 s, before the stop registers at about 1.6 s, so it stays
		// dynamic and the trigger stays on Stop1.
		Run ("load Level1", "wait 0.1", "move Bus 0 0 100", "wait 1.4", "move Bus 0 0 0", "wait 1");
		Assert.False (Kinematic);
		Assert.Equal ("Stop1", Find ("Trigger").transform.parent.name);
	}

	[Fact]
	public void TheFinalStopWinsAndUnlocksTheNextLevelOnlyFromTheHighest ()
	{
		// The full level 1 route: 5.6 s at each stop covers the 1.6 s arrival plus the 4 s
		// passenger walk, and 1.6 s is enough to register the last stop.
		string[] drive = { "wait 0.1", "move Bus 0 0 100", "wait 5.6", "move Bus 100 0 100", "wait 5.6", "move Bus 100 0 200", "wait 1.6" };
		// Clicking 160 300 picks level 1, which loads two seconds later.
		Run ("load LevelSelection", "click 160 300", "wait 2");
		Run (drive);
		// The win screen appears 5 s after the final arrival wait, not at 4.9 s.
		Assert.DoesNotContain ("Win", Run ("wait 4.9", "show"));
		Run ("wait 0.1");
		Assert.NotNull (Find ("Win"));
		// Winning level 1 raises UnlockedLevel to 2, so level2's icon now plays its animation.
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
		Run ("load LevelSelection", "wait 0.1");
		Assert.True (Find ("level2").transform.GetChild (0).GetComponent<Animation> ().isPlaying);
		Run ("click 160 300", "wait 2");
		Run (drive);
		Run ("wait 5");
		Assert.NotNull (Find ("Win"));
		// Winning level 1 again leaves UnlockedLevel at 2, so only a win of the highest unlocked
		// level unlocks another.
		Assert.Equal (2, PlayerPrefs.GetInt ("UnlockedLevel"));
	}

	[Fact]
	public void CrashesCostALifeEachTwoSecondsAndLoseAtZero ()
	{
		Assert.Contains ("sound crash", Run ("load Level1", "wait 0.1", "move Bus 50 0 0", "wait 0.1"));
		// Two crashes 0.2 s apart cost only one life between them, taking 5 to 4.
		Run ("move Bus 0 0 0", "wait 0.1", "move Bus 50 0 0", "wait 0.1");
		Assert.Equal ("4", Text ("life"));
		// Each of these crashes comes after a 2 s pause, so all four count and take the lives from
		// 4 to 0.
		for (int i = 0; i < 4; i++)
			Run ("move Bus 0 0 0", "wait 2", "move Bus 50 0 0", "wait 0.1");
		Assert.Equal ("0", Text ("life"));
		// The lose screen appears 2 s after the lives reach zero, not at 1.8 s.
		Run ("wait 1.8");
		Assert.Null (Find ("Lose"));
		Run ("wait 0.2");
		Assert.NotNull (Find ("Lose"));
	}

	[Fact]
	public void TheCountdownLosesAtZero ()
	{
		// The 1:30 countdown has not run out at 89.9 s; at 90 s the clock shows 0:0, with no zero
		// padding, and the level is lost.
		Run ("load Level1", "wait 89.9");
		Assert.Null (Find ("Lose"));
		Run ("wait 0.1");
		Assert.Equal ("0:0", Text ("time"));
		Assert.NotNull (Find ("Lose"));
	}

	[Fact]
	public void TheMapMarkerFollowsTheBus ()
	{
		Run ("load Level1", "move Bus 10 0 20", "wait 0.1");
		var marker = Find ("MapDotPlayer").transform;
		// The marker copies the bus's x and z at a height of 500.
		Assert.Equal ((10f, 500f, 20f), (marker.position.x, marker.position.y, marker.position.z));
		// The marker lies flat, rotated 90 degrees about x, and here its y angle reads 270.
		Assert.Equal ((90f, 270f), (marker.eulerAngles.x, marker.eulerAngles.y));
	}
}

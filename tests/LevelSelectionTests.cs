/*
 * Tests the level selection screen by clicking fixed screen points and reading animations,
 * PlayerPrefs and host output. 160 300 is level1, 320 300 level2 and 640 300 level4. 40 300 and
 * 760 300 are the page arrows, 60 40 is back and 740 40 is next. A level counts as open when its
 * icon animation plays, which follows UnlockedLevel.
 */
using UnityEngine;
using Xunit;

public class LevelSelectionTests : HostTest
{
	/// <summary>
	/// Tells whether the animation on the level's first child is playing; the tests use this as the
	/// sign that the level is unlocked.
	/// </summary>
	static bool Playing (string level) => Find (level).transform.GetChild (0).GetComponent<Animation> ().isPlaying;

	[Fact]
	public void AnUnlockedLevelPlaysAndLoadsTwoSecondsAfterAClick ()
	{
		Run ("load LevelSelection", "wait 0.1");
		Assert.True (Playing ("level1"));
		Assert.False (Playing ("level2"));
		Run ("click 160 300");
		// The click saves the chosen level number at once and shows the loading object, but the
		// scene loads only after two seconds.
		Assert.Equal (1, PlayerPrefs.GetInt ("Level"));
		Assert.NotNull (Find ("loading"));
		Assert.DoesNotContain ("loaded Level1", Run ("wait 1.9"));
		Assert.Contains ("loaded Level1", Run ("wait 0.1"));
	}

	[Fact]
	public void ALockedLevelOpensTheLockDialogAndOkClosesIt ()
	{
		Run ("load LevelSelection", "click 320 300");
		Assert.True (Find ("lockDialog").GetComponent<Animation> ().isPlaying);
		// 400 160 is the OK button; closing the dialog also hides race0, and nothing is loaded.
		Run ("click 400 160");
		Assert.Null (Find ("lockDialog"));
		Assert.False (Find ("race0").GetComponent<SpriteRenderer> ().enabled);
		Assert.DoesNotContain ("loaded", Run ("wait 2.5"));
	}

	[Fact]
	public void NextLoadsTheLastChosenLevelHalfASecondLater ()
	{
		// Next loads Level1 0.5 s after the click instead of after 2 s, and it has not loaded yet
		// at 0.4 s.
		Assert.DoesNotContain ("loaded Level1", Run ("load LevelSelection", "click 740 40", "wait 0.4"));
		Assert.Contains ("loaded Level1", Run ("wait 0.1"));
	}

	[Fact]
	public void BackAndEscapeReturnToVehicleSelection ()
	{
		Assert.Contains ("loaded VehicleSelection", Run ("load LevelSelection", "click 60 40", "wait 2"));
		Assert.Contains ("loaded VehicleSelection", Run ("load LevelSelection", "key Escape", "wait 2"));
	}

	[Fact]
	public void LeftAndRightShowTheirPage ()
	{
		Run ("load LevelSelection", "click 760 300");
		Assert.Null (Find ("page1"));
		Assert.NotNull (Find ("page2"));
		Run ("click 40 300");
		Assert.NotNull (Find ("page1"));
		Assert.Null (Find ("page2"));
	}

	[Fact]
	public void TheStripIsPutBackWithinItsBounds ()
	{
		// Dragging the strip past either end snaps it back, to 1.4 on the right and -62.2 on the
		// left.
		Run ("load LevelSelection", "move levels 100 0 0", "wait 0.1");
		Assert.Equal (1.4f, Find ("levels").transform.localPosition.x);
		Run ("move levels -100 0 0", "wait 0.1");
		Assert.Equal (-62.2f, Find ("levels").transform.localPosition.x);
	}

	[Fact]
	public void LevelSelectionStaysUsableAfterTheLastLevelIsWon ()
	{
		// UnlockedLevel 5 is past the last level, yet level4 still plays and loads.
		PlayerPrefs.SetInt ("UnlockedLevel", 5);
		Run ("load LevelSelection", "wait 0.1");
		Assert.True (Playing ("level4"));
		Assert.Contains ("loaded Level4", Run ("click 640 300", "wait 2"));
	}
}

/*
 * Tests the menu and the vehicle selection through touches, keys and waits, plus the static layout
 * helpers in Utils. A touch ended at a point presses the button there: 400 300 is play, 400 200
 * store, 640 420 mute and 740 420 unmute. In the quit dialog, 500 100 is cancel and 300 100 is
 * confirm.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : HostTest
{
	[Fact]
	public void PlayShowsTheFillingLoaderAndLoadsVehicleSelectionTwoSecondsLater ()
	{
		Run ("load Menu", "touch ended 400 300", "wait 1");
		// The loader fills evenly over the 2 s wait, so after 1 s its fill is 0.5.
		Assert.Equal (0.5f, Find ("slider").GetComponent<Image> ().fillAmount, 2);
		Assert.DoesNotContain ("loaded VehicleSelection", Run ("wait 0.9"));
		Assert.Contains ("loaded VehicleSelection", Run ("wait 0.1"));
	}

	[Fact]
	public void StoreOpensTheStorePage ()
	{
		Assert.Contains ("url https://play.google.com/store/apps/developer?id=Sample+Games", Run ("load Menu", "touch ended 400 200"));
	}

	[Fact]
	public void MuteIsKeptInAudioAndRestoredAtStartUntilUnmute ()
	{
		Run ("load Menu", "touch ended 640 420");
		Assert.Equal (1, PlayerPrefs.GetInt ("audio"));
		Assert.True (AudioListener.pause);
		// Loading the menu again restores the saved mute, with volume 0 and the mute button
		// hidden.
		Run ("load Menu", "wait 0.1");
		Assert.Null (Find ("mute"));
		Assert.Equal (0, AudioListener.volume);
		Run ("touch ended 740 420");
		Assert.Equal (0, PlayerPrefs.GetInt ("audio"));
		Assert.False (AudioListener.pause);
		Assert.NotNull (Find ("mute"));
	}

	[Fact]
	public void EscapeOpensQuitWhereCancelClosesAndConfirmQuits ()
	{
		Run ("load Menu", "key Escape");
		Assert.NotNull (Find ("quit"));
		Run ("touch ended 500 100");
		Assert.Null (Find ("quit"));
		Run ("key Escape", "touch ended 300 100");
		Assert.True (Engine.Quit);
	}

	[Fact]
	public void PressDimsAButtonAndDragOrReleaseRestoresIt ()
	{
		Run ("load Menu", "touch began 400 200");
		// Pressing a button sets its alpha to 0.3; dragging restores full alpha, and so does
		// releasing on unmute.
		Assert.Equal (0.3f, Find ("store").GetComponent<SpriteRenderer> ().color.a);
		Run ("touch moved 400 200");
		Assert.Equal (1f, Find ("store").GetComponent<SpriteRenderer> ().color.a);
		Run ("touch began 740 420", "touch ended 740 420");
		Assert.Equal (1f, Find ("unmute").GetComponent<SpriteRenderer> ().color.a);
	}

	[Fact]
	public void TheCarTurnsAFifthOfADegreeAFrame ()
	{
		Run ("load VehicleSelection", "wait 1");
		// At a fifth of a degree a frame, 6 degrees after 1 s means 30 frames ran.
		Assert.Equal (6f, Find ("car").transform.eulerAngles.y, 2);
	}

	[Fact]
	public void UtilsScaleFromTheLayoutAndSeeTheBackKeyForOneFrame ()
	{
		// At 1600 by 960 the helpers double their input, so they scale from an 800 by 480 layout.
		Screen.width = 1600;
		Screen.height = 960;
		Assert.Equal (800f, Utils.getX (400));
		Assert.Equal (480f, Utils.getY (240));
		// Escape counts as the back key in the frame it is pressed, and no longer after 0.1 s.
		Run ("load Menu", "key Escape");
		Assert.True (new Utils ().isBackKeyPressed ());
		Run ("wait 0.1");
		Assert.False (new Utils ().isBackKeyPressed ());
	}
}

/*
 * Drives the menu scene through the Game base class, where Play feeds scripted input (clicks at
 * screen coordinates, waits in seconds, key and button presses) and returns the text the game
 * printed. Engine.drawn holds what was last drawn. Each test checks that text, drawn textures,
 * PlayerPrefs, AudioListener.volume or the loaded level name.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Game
{
	[Fact]
	public void PlayShowsLoadingAndLoadsTheLevelThreeSecondsLater()
	{
		// Presetting level 4 lets the last assertion show that pressing play resets the stored
		// level to 1.
		controller.level = 4;
		string said = Play("click 920 630");
		Assert.Contains("sound mclik", said);
		Assert.Contains("ads: interstitial asked", said);
		Assert.Contains("texture loading1 at 0,0 640x800", Engine.drawn);
		// The scene change is timed: at 2.9 seconds the menu is still loaded, and only the further
		// 0.1 seconds reaches the three-second mark.
		Play("wait 2.9");
		Assert.Equal("menu", Application.loadedLevelName);
		Play("wait 0.1");
		Assert.Equal("level", Application.loadedLevelName);
		Assert.Equal(1, controller.level);
	}

	[Fact]
	public void SoundButtonStoresTheSettingAndTheLevelFollowsIt()
	{
		PlayerPrefs.SetInt("sound", 0);
		// The stored "sound" value is inverted: 1 means muted with volume 0, and 0 gives volume 1.
		// Each click at the same point flips it.
		Play("click 860 430");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal(0, AudioListener.volume);
		Play("click 860 430");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal(1, AudioListener.volume);

		PlayerPrefs.SetInt("sound", 1);
		ToLevel();
		// The short wait shows that the level keeps re-reading the preference while running, so
		// changing it mid-level changes the volume.
		Play("wait 0.02");
		Assert.Equal(0, AudioListener.volume);
		PlayerPrefs.SetInt("sound", 0);
		Play("wait 0.02");
		Assert.Equal(1, AudioListener.volume);
		Play("key Escape");
		Assert.Equal(0, AudioListener.volume);
	}

	[Fact]
	public void PrivacyPanelHidesTheMenuUntilClosed()
	{
		Play("click 1000 640");
		Assert.True(Find<menu>().ppCanvas.activeInHierarchy);
		// While the privacy panel is open nothing is drawn, and the title texture only returns
		// after "close" is pressed.
		Assert.Empty(Engine.drawn);
		Play("press close");
		Assert.False(Find<menu>().ppCanvas.activeInHierarchy);
		Assert.Contains("texture title at 686,100 548x241", Engine.drawn);
	}

	[Fact]
	public void MoreGamesClicksAndOpensTheStore()
	{
		string said = Play("click 510 430");
		Assert.Contains("sound mclik", said);
		Assert.Contains("open https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID", said);
	}

	[Fact]
	public void EscapeOpensTheQuitPanelAndEscapeOrNoGoBack()
	{
		// The quit panel asks for the banner to be hidden before the native ad is shown, and a
		// second Escape expects the reverse order.
		Assert.Contains("ads: hide banner asked\nads: show native ad asked", Play("key Escape"));
		Assert.Contains("texture quit_bg at 541,-24 625x625", Engine.drawn);
		Assert.Contains("ads: hide native ad asked\nads: show banner asked", Play("key Escape"));
		Assert.Contains("texture title at 686,100 548x241", Engine.drawn);
		Play("key Escape");
		Assert.Contains("ads: show banner asked", Play("click 1090 550"));
		Assert.Contains("texture title at 686,100 548x241", Engine.drawn);
		Play("key Escape");
		Assert.Contains("quit", Play("click 850 550"));

		// A menu scene without the ad object.
		Application.LoadLevel(0);
		// The wait lets the reloaded menu start before its "ishtehaar" object is deactivated, and
		// the quit panel must still open and close without it.
		Play("wait 0.02");
		GameObject.FindGameObjectWithTag("ishtehaar").SetActive(false);
		Play("key Escape");
		Assert.Contains("texture quit_bg at 541,-24 625x625", Engine.drawn);
		Play("key Escape", "key Escape", "click 1090 550");
		Assert.Contains("texture title at 686,100 548x241", Engine.drawn);
	}

	[Fact]
	public void DemoRideIsDrivenAndHeldAboveGroundThenGoesBackPastTheMark()
	{
		menu_cam cam = Find<menu_cam>();
		Transform car = cam.lat.transform.parent, loose = cam.lawaris1.transform;
		Vector3 start = loose.position;
		Play("wait 5");
		Assert.True(car.GetComponent<Rigidbody>().velocity.z > 50);
		Assert.Equal(-494.95f, car.position.y, 3);
		Vector3 d = cam.lat.transform.position - cam.transform.position;
		// The camera yaw must point at the car: atan2 of the x and z offsets in degrees, plus 360
		// for the 0 to 360 range eulerAngles reports, so an offset at -45 degrees reads 315.
		Assert.Equal(System.Math.Atan2(d.x, d.z) * 180 / System.Math.PI + 360, cam.transform.eulerAngles.y, 2);
		Assert.NotEqual(start, loose.position);

		// After six more seconds the car is past z -3400, and the loose object is back at its
		// start with zero velocity.
		Assert.Contains("sdadasfaasfa", Play("wait 6"));
		Assert.True(cam.lat.transform.position.z < -3400);
		Assert.Equal(start, loose.position);
		Assert.Equal(Vector3.zero, loose.GetComponent<Rigidbody>().velocity);
	}
}

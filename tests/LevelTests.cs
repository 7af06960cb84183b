/*
 * Plays whole runs of the level through the host: countdown, mission choice, steering, HUD,
 * hurdles and their health cost, the panda and finish endings, mission wins, leapfrogging track
 * pieces and the pause menu. controller.level and PlayerPrefs are static and outlive a test, so
 * some tests set them first.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Game
{
	[Fact]
	public void RunStartsWithMissionCountdownReadyAndGo()
	{
		ToLevel();
		controller c = Find<controller>();
		Assert.Contains("sound countdown", Play("wait 0.02"));
		// One frame takes the fade material's alpha from 1 to 0.99.
		Assert.Equal(0.99f, c.mat.color.a, 4);
		Assert.Contains("texture three3 at 271,650 97x129", Engine.drawn);
		Play("wait 1");
		Assert.Contains("texture two2 at 271,650 97x129", Engine.drawn);
		Play("wait 1");
		Assert.Contains("texture one1 at 271,650 97x129", Engine.drawn);
		Play("wait 2");
		Assert.Contains("texture readyy at 0,400 640x232", Engine.drawn);
		Play("wait 1");
		Assert.Contains("texture goo at 0,400 640x232", Engine.drawn);
		float z = c.transform.position.z;
		// The countdown is three, two and one a second apart, ready two seconds after one, go a
		// second later, then the run a second after that: 6 s in all, as ToRun waits.
		Assert.Contains("runner plays sk", Play("wait 1"));
		Assert.True(c.cnvs.activeInHierarchy);
		Play("wait 0.02");
		Assert.True(c.transform.position.z > z);
		string shown = string.Concat(new[] { c.msn_dis_txt, c.msn_blue_txt, c.msn_red_txt }
			.Where(t => t.gameObject.activeInHierarchy).Select(t => t.name + " " + t.text));
		// Exactly one mission is shown: 2 Km, 2 or 3 blue flags, or 3 to 5 red flags.
		Assert.Matches("^(msn_dis_txt 2 Km|msn_blue_txt 0 / [23]|msn_red_txt 0 / [345])$", shown);
	}

	[Fact]
	public void MissionTargetsFollowTheLevel()
	{
		controller.level = 2;
		var seen = new HashSet<string>();
		for (int i = 0; i < 100; i++) {
			Application.LoadLevel(1);
			Play("wait 0.04");
			seen.Add(string.Join("|", Engine.drawn.Where(d => d.Contains(" at 160,525") || d.Contains(" at 275,525") || d.Contains(" at 325,536"))
				.Select(d => d.Substring(0, d.IndexOf(" at ")))));
		}
		var expected = new HashSet<string> { "label \"Survive for 4 Km\"", "texture bluf|label \"4\"", "texture bluf|label \"5\"",
			"texture redf|label \"4\"", "texture redf|label \"5\"", "texture redf|label \"6\"" };
		// At level 2 the hundred reloads must show all six choices and no other: 4 Km, 4 or 5 blue
		// flags, or 4 to 6 red flags.
		Assert.Equal(expected, seen);
	}

	[Fact]
	public void SteeringByAxisInTheEditorOrByTiltOnAPhone()
	{
		Transform runner = ToRun().transform;
		float x = runner.position.x;
		Play("steer 1", "wait 0.2");
		// Ten frames of full steer: 10 / 1.5 × 45 / 50 = 6 units to the side.
		Assert.Equal(x + 10 / 1.5f * 45 / 50, runner.position.x, 2);
		Assert.Equal(13.5f, runner.eulerAngles.y, 2);
		x = runner.position.x;
		Play("steer 0", "tilt -0.5", "wait 0.2");
		// The tilt is the x of the normalized acceleration (-0.5, 0, -1), which is -0.5 / √1.25 ≈
		// -0.447. So x moves about -6.7 and the yaw reads about 339.9.
		float tilt = -0.5f / System.MathF.Sqrt(1.25f);
		Assert.Equal(x + 10 * tilt * 45 / 30, runner.position.x, 2);
		Assert.Equal(360 + tilt * 45, runner.eulerAngles.y, 2);
	}

	[Fact]
	public void HudShowsLevelSpeedDistanceHealthAndMission()
	{
		controller c = ToRun();
		// 1890 units past the start at 87, at 1500 units a Km, is 1.26 Km, shown as "1.3 Km".
		c.transform.position = new Vector3(0, 0, 87 + 1500 * 1.26f);
		Play("wait 0.02");
		Assert.Equal("1", c.lvl_txt.text);
		Assert.Equal("15.0 Km/h", c.speed_txt.text);
		Assert.Equal("1.3 Km", c.dis_txt.text);
		Assert.Equal("100%", c.health_txt.text);
	}

	static float Health(controller c) => float.Parse(c.health_txt.text.TrimEnd('%'));

	[Fact]
	public void HurdlesCostHealthBySpeedWithASecondOfImmunityUntilNoneIsLeft()
	{
		controller c = ToRun();
		// The second hurdle comes within a second of the first and costs nothing; the first costs
		// 8 to 9 health.
		string said = Play("touch MEP_Con hurdle", "touch pine hurdle");
		Assert.Contains("sound tehni", said);
		Assert.DoesNotContain("sound pine", said);
		Assert.InRange(Health(c), 91, 92);
		said = Play("wait 1", "touch rock hurdle", "touch Mesh01 hurdle");
		Assert.DoesNotContain("sound", said);
		Assert.InRange(Health(c), 91, 92);
		Assert.Contains("sound pine", Play("wait 1", "touch pine hurdle"));
		Assert.InRange(Health(c), 86, 87);
		Assert.Contains("sound watta", Play("wait 1", "touch Mesh01 hurdle"));
		Assert.InRange(Health(c), 78, 81);
		for (int i = 0; i < 12 && !Engine.drawn.Any(d => d.StartsWith("texture gover")); i++) said = Play("wait 1", "touch MEP_Con hurdle");
		Assert.Contains("sound marne_ki_awaz", said);
	}

	[Fact]
	public void PandaEndsTheRunCountsDownAndReloadsAtLevelOne()
	{
		PlayerPrefs.SetFloat("best", 0);
		controller c = ToRun();
		Play("wait 2");
		controller.level = 3;
		Assert.Contains("sound marne_ki_awaz", Play("touch x panda"));
		Assert.Equal(1, controller.level);
		// The best run is stored in Km, at 1500 units each, counted from the start at 87.
		Assert.Equal((c.transform.position.z - 87) / 1500, PlayerPrefs.GetFloat("best"), 2);
		Assert.Contains("label \"STARTING IN 3\" at 160,580 40x20", Engine.drawn);
		Play("key Escape");
		// Escape during this countdown leaves time running.
		Assert.Equal(1, Time.timeScale);
		Play("wait 1.6");
		Assert.Contains("label \"STARTING IN 2\" at 160,580 40x20", Engine.drawn);
		Play("wait 1");
		Assert.Contains("label \"STARTING IN 1\" at 160,580 40x20", Engine.drawn);
		Play("wait 0.5");
		// About 3.1 s after the panda, the level has been reloaded with a new controller.
		Assert.NotSame(c, Find<controller>());
	}

	[Fact]
	public void FinishEndsTheRun()
	{
		ToRun();
		Play("touch x finish");
		Assert.Contains("texture gover at 0,400 640x232", Engine.drawn);
	}

	[Fact]
	public void FlagsOrDistanceOfTheMissionWinTheNextLevel()
	{
		PlayerPrefs.SetFloat("best", 0);
		controller.level = 1;
		controller c = Mission(d => d.StartsWith("texture bluf") || d.StartsWith("texture redf"));
		// The flag target is read from the label drawn at 325,536.
		string target = Engine.drawn.First(d => d.Contains(" at 325,536")).Split('"')[1];
		Play("wait 6");
		for (int i = 1; i < int.Parse(target); i++) Assert.Contains("sound flag_ki_awaz", Play("touch Box004 flag"));
		Play("wait 0.5");
		Assert.Equal(1, controller.level);
		// The first of these touches reaches the target; the second must not raise the level
		// again.
		Play("touch Box004 flag", "touch Box004 flag");
		Assert.Equal(2, controller.level);
		Assert.Contains("texture successs at 0,0 640x800", Engine.drawn);
		Play("touch x panda", "touch x finish");
		Assert.Equal(2, controller.level);
		Assert.Contains("texture successs at 0,0 640x800", Engine.drawn);
		string said = Play("wait 1");
		Assert.Single(said.Split('\n'), l => l == "sound jeet_ki_awaz");
		Assert.True(PlayerPrefs.GetFloat("best") > 0);
		Assert.NotSame(c, Find<controller>());

		c = Mission(d => d.StartsWith("label \"Survive for 4 Km\""));
		Play("wait 6");
		// 4 Km past the start at 87 is the distance mission's target.
		c.transform.position = new Vector3(0, 0, 87 + 1500 * 4);
		Play("wait 0.04");
		Assert.Equal(3, controller.level);
	}

	[Fact]
	public void TrackPiecesLeapfrogEachOther()
	{
		ToLevel();
		controller c = Find<controller>();
		Play("touch a two2");
		// Each piece jumps two piece lengths, (0, -1268, 5626), from its own spot: pehla_tota from
		// 0 and dusra_tota from (0, -634, 2813).
		Assert.Equal(new Vector3(0, -1268, 5626), c.pehla_tota.transform.localPosition);
		Play("touch b one1");
		Assert.Equal(new Vector3(0, -1902, 8439), c.dusra_tota.transform.localPosition);
	}

	[Fact]
	public void EscapePausesAndMenuOrRestartSetTimeGoing()
	{
		controller c = ToRun();
		string said = Play("key Escape");
		// Escape asks the ads for a native ad, then an interstitial.
		Assert.Contains("ads: show native ad asked\nads: interstitial asked", said);
		Assert.Equal(0, Time.timeScale);
		float z = c.transform.position.z;
		Play("wait 1");
		Assert.Equal(z, c.transform.position.z);
		Assert.Contains("texture gpaused at 648,88 625x625", Engine.drawn);
		Play("click 1080 500");
		Assert.Equal(1, Time.timeScale);
		Assert.Equal("level", Application.loadedLevelName);
		Assert.NotSame(c, Find<controller>());
		// One frame lets the reloaded level's scripts start; then the test pauses again and clicks
		// the menu button.
		Play("wait 0.04", "key Escape", "click 840 500", "wait 0.02");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);
	}
}

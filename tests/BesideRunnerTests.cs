/*
 * Checks the level's helpers beside the runner (bear, fox, camera rig and frame counter). Each
 * test moves the runner or a helper by hand, plays frames through the host, and reads positions,
 * angles, printed lines and what was drawn.
 */
using System;
using UnityEngine;
using Xunit;

public class BesideRunnerTests : Game
{
	[Fact]
	public void BearWalksAttacksWhenNearAndGoesBackFiveSecondsAfterComingInRange()
	{
		ToLevel();
		bear_handle bear = Find<bear_handle>();
		Transform runner = bear.banda.transform;
		Play("wait 0.02");
		Vector3 start = bear.transform.position;
		Play("wait 1");
		// Fifty frames of 0.02 s: the bear is expected 8 units further toward smaller z.
		Assert.Equal(start.z - 8, bear.transform.position.z, 1);

		Vector3 at = bear.transform.position;
		// This placement and the next differ only in x, 31 then 20 aside, both 44 back, so they
		// straddle the attack range.
		runner.position = new Vector3(at.x + 31, 0, at.z - 44);
		Assert.DoesNotContain("attack", Play("wait 0.02"));
		runner.position = new Vector3(at.x + 20, 0, at.z - 44);
		Assert.Contains("bear plays attack", Play("wait 0.02"));
		Vector3 d = runner.position - bear.transform.position;
		Assert.Equal(Math.Atan2(d.x, d.z) * 180 / Math.PI, bear.transform.eulerAngles.y, 1);
		at = bear.transform.position;
		Play("wait 4.9");
		Assert.Equal(at, bear.transform.position);
		Assert.Contains("bear plays walk", Play("wait 0.1"));
		// After 5 s in range, 4.9 of them standing still, the bear walks again and is expected
		// back at its starting z.
		Assert.Equal(start.z, bear.transform.position.z, 0);
	}

	[Fact]
	public void FoxCatchesUpOrSlowsKeepsCloseSidewaysAndStandsOnTheTerrain()
	{
		ToLevel();
		foxxx fox = Find<foxxx>();
		Transform runner = fox.mard.transform;
		float Step()
		{
			float z = fox.transform.position.z;
			Play("wait 0.02");
			return fox.transform.position.z - z;
		}
		float step = Step();
		Play("wait 0.98");
		// The per-frame step grows by 0.3 over the second, which is a speed gain of 15 units per
		// second.
		Assert.Equal(step + 15 * 0.02f, Step(), 3);
		Assert.Equal(0, fox.transform.position.y);

		fox.transform.position = new Vector3(runner.position.x + 25, 0, runner.position.z - 10);
		step = Step();
		Assert.Equal(runner.position.x + 10, fox.transform.position.x);
		// Placed 25 aside, the fox is held 10 aside, and its speed is expected to drop by 20 ×
		// 0.02 = 0.4 in one frame.
		Assert.Equal(step - 20 * 0.02f * 0.02f, Step(), 4);
		Play("wait 1");
		Assert.Equal(30 * 0.02f, Step(), 4);
	}

	[Fact]
	public void CameraFollowsBehindWithDampedYawClampedAnglesAndALookPointAhead()
	{
		Transform runner = ToRun().transform, cam = GameObject.FindGameObjectWithTag("MainCamera").transform;
		Transform look = Find<luk_at>().transform;
		Vector3 ahead = cam.TransformPoint(Vector3.forward * 5);
		Play("steer 1", "wait 0.02");
		Assert.Equal(new Vector3(ahead.x, runner.position.y, ahead.z), look.position);
		// 13.5 × 3 × 0.02 = 0.81°, one frame's share of the runner's 13.5° turn.
		Assert.Equal(13.5f * 3 * 0.02f, cam.eulerAngles.y, 3);
		Vector3 behind = runner.position - cam.position;
		Assert.Equal(10, new Vector3(behind.x, 0, behind.z).magnitude, 3);
		Assert.Equal(new Vector3(20, cam.eulerAngles.y, 0), cam.localEulerAngles);
	}

	[Fact]
	public void FrameCounterShowsTheAverageRateEveryHalfSecond()
	{
		ToLevel();
		Play("wait 0.48");
		Assert.Contains("label \"0.00\" at 0,0 100x30", Engine.drawn);
		Play("wait 0.02");
		Assert.Contains("label \"50.00\" at 0,0 100x30", Engine.drawn);
	}
}

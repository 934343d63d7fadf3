/*
 * Checks the stage_0-2 obstacles by reading world y positions and stored z angles after waits. The
 * expected numbers count the extra frame that Host.Do runs after each command and the frames that
 * Stage runs while loading.
 */
using UnityEngine;
using Xunit;
using static Game;

public class ObstacleTests
{
	static float Y(string name)
	{
		return Host.Find(name).transform.position.y;
	}

	static float Turn(string name)
	{
		return Host.Find(name).transform.localRotation.eulerAngles.z;
	}

	[Fact]
	public void MoveLoopWaitsItsDelayAndStartsOverWhilePingpongComesBack()
	{
		Stage("stage_0-2", "wait 0.9");
		Assert.Equal(-2f, Y("MoveLoop"));
		Assert.InRange(Y("Pingpong"), -0.2f, -0.05f);
		Host.Do("wait 1.1");
		Assert.InRange(Y("MoveLoop"), 0.05f, 0.15f);
		Assert.InRange(Y("Pingpong"), 1.85f, 1.95f);
		Host.Do("wait 1");
		Assert.InRange(Y("MoveLoop"), -1.9f, -1.8f);
		Assert.InRange(Y("Pingpong"), -0.2f, -0.05f);
	}

	[Fact]
	public void BlinkStaysOnForOffTimeThenOffForOnTime()
	{
		Stage("stage_0-2", "wait 1.9");
		GameObject blink = Host.Find("OnOff");
		Assert.True(blink.renderer.enabled && blink.collider.enabled);
		Host.Do("wait 0.2");
		Assert.False(blink.renderer.enabled || blink.collider.enabled);
		Host.Do("wait 0.9");
		Assert.True(blink.renderer.enabled && blink.collider.enabled);
	}

	[Fact]
	public void SpinnersTurnAndATapMovesThePivotAndReversesIt()
	{
		Stage("stage_0-2");
		float spin = Turn("Spin"), pivot = Turn("SpinPivot");
		Host.Do("wait 1");
		// wait 1 runs 61 frames: 61/60 s at Spin's 90 degrees per second is 91.5 degrees.
		Assert.Equal(spin + 91.5f, Turn("Spin"), 3);
		Assert.Equal(pivot + 91.5f, Turn("SpinPivot"), 3);

		Host.Do("tap 540 960");
		Assert.Equal("(0.00, 0.00, 0.00)", Host.Find("SpinPivot").transform.position.ToString());
		Assert.Equal("(0.00, 1.00, 0.00)", Host.Find("SpinChild").transform.position.ToString());
		Assert.Equal(1f, Host.Find("SpinPivot").GetComponent<SpinScript>().dist);
		pivot = Turn("SpinPivot");
		Host.Do("wait 0");
		// One frame after the tap turns the pivot back 3 degrees, which is 180 degrees per second
		// for 1/60 s.
		Assert.Equal(pivot - 3f, Turn("SpinPivot"), 3);
	}
}

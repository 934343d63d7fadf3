/*
 * Plays stage_0-2, and stage_0-1 for the tutorial, through host commands: taps start and lift the
 * ball, hit sends a trigger to the ball clone, and send calls GameManager's handlers directly.
 * Assertions read the static GameManager.manager, the ad banner and saved progress, and waits
 * check the delay before panels or effects appear or go.
 */
using UnityEngine;
using Xunit;
using static Game;

public class StageTests
{
	static GameObject Ball { get { return Host.Find("Ball(Clone)"); } }

	[Fact]
	public void StageStartCountsStarsAndPlacesTheBall()
	{
		Play();
		AdmobScript.bannerView.Show();
		Stage("stage_0-2");
		Assert.Equal(2, GameManager.manager.StarNum);
		Assert.Equal("(0.00, -3.00, 0.00)", Ball.transform.position.ToString());
		Assert.False(Active("StartPoint"));
		// 5 × (1920 / 1080) / 1.5 ≈ 5.926 for the default 1080 by 1920 screen.
		Assert.Equal(1920f / 1080f / 1.5f * 5f, Host.Find("Main Camera").camera.orthographicSize, 4);
		// The banner shown on the title is hidden once the stage starts.
		Assert.False(AdmobScript.bannerView.Shown);
	}

	[Fact]
	public void FirstTapStartsTheBallAndEachTapJumps()
	{
		Stage("stage_0-2", "tilt 0.5");
		Rigidbody body = Ball.rigidbody;
		Assert.Equal(0f, body.position.x);

		Host.Do("tap");
		Assert.False(GameManager.manager.ready);
		Assert.True(body.useGravity);
		Assert.Equal(0.1f, body.position.x, 4);
		body.velocity = new Vector3(1f, -3f, 0f);
		Host.Do("tap");
		// The jump replaces the velocity: (1, -3) becomes (0, 5).
		Assert.Equal("(0.00, 5.00, 0.00)", body.velocity.ToString());

		GameManager.manager.keyboard = true;
		Input.horizontal = -1f;
		Host.Do("wait 0");
		Input.horizontal = 0f;
		Assert.Equal(0.15f, body.position.x, 4);
	}

	[Fact]
	public void WallKillsTheBallAndShowsTheDiePanelLater()
	{
		Stage("stage_0-2", "tap", "hit Wall");
		Assert.False(Ball.activeSelf);
		Assert.True(Active("DieFx(Clone)") && Active("sn_die(Clone)"));
		Assert.True(AdmobScript.bannerView.Shown);
		// The die panel is still hidden after the wall frame and 85 more, then shows within the
		// next 7.
		Host.Do("wait 1.4");
		Assert.False(Active("UI_Die"));
		Host.Do("wait 0.1");
		Assert.True(Active("UI_Die"));
	}

	[Fact]
	public void GoalOpensOnlyOnceEveryStarIsTaken()
	{
		Stage("stage_0-2", "tap", "hit Goal", "hit Star1", "hit Goal");
		Assert.True(Ball.activeSelf);
		Assert.False(Active("Star1"));
		Assert.Equal(1, GameManager.manager.StarNum);
		// With one star still out, the goal keeps its Lock child active and the ball survives the
		// hit.
		Assert.True(Active("Lock"));

		Host.Do("hit Star2");
		Assert.False(Active("Lock"));
		Assert.True(Active("sn_star(Clone)"));
		Host.Do("wait 1");
		// The star sound clone is gone from the scene within a second.
		Assert.DoesNotContain(Engine.Objects, o => o.name == "sn_star(Clone)");

		Host.Do("hit Goal");
		Assert.False(Ball.activeSelf);
		Assert.Equal("(0.00, 4.00, 0.00)", Host.Find("GoalFx(Clone)").transform.position.ToString());
	}

	[Fact]
	public void PortalMovesTheBallToItsPairWhichIsMutedBriefly()
	{
		Stage("stage_0-2", "hit 1");
		Assert.Equal(Host.Find("2").transform.position.ToString(), Ball.transform.position.ToString());
		// The pair's collider is off right after the move and back on within 0.2 s.
		Assert.False(Host.Find("2").collider.enabled);
		Host.Do("wait 0.2");
		Assert.True(Host.Find("2").collider.enabled);

		Host.Do("hit 2");
		Assert.Equal(Host.Find("1").transform.position.ToString(), Ball.transform.position.ToString());
	}

	[Fact]
	public void ClearingAStageSavesItAndShowsTheClearPanel()
	{
		Progress(0, 0);
		Stage("stage_0-2", "tap", "hit Star1", "hit Star2", "hit Goal");
		Assert.True(Active("sn_clear(Clone)"));
		Assert.True(AdmobScript.bannerView.Shown);
		// Clearing stage 2 of chapter 0 saves (0, 2).
		Assert.Equal((0, 2), Saved());
		Host.Do("wait 1.5");
		Assert.True(Active("UI_Clear"));
	}

	[Fact]
	public void ClearBranchesRaiseProgressButNeverLowerIt()
	{
		Progress(1, 1);
		Stage("stage_1-2", "send GameManager clear", "wait 1.5");
		// Clearing the last stage of the last chapter, by EndStage and EndChapter, saves (2, 0)
		// and shows the all-clear panel instead.
		Assert.Equal((2, 0), Saved());
		Assert.True(Active("UI_AllClear"));
		Assert.False(Active("UI_Clear"));

		Progress(0, 2);
		Stage("stage_0-3", "send GameManager clear", "wait 1.5");
		Assert.Equal((1, 0), Saved());
		Assert.True(Active("UI_Clear"));

		// Replaying a stage below the saved progress leaves it unchanged.
		Stage("stage_0-3", "send GameManager clear");
		Assert.Equal((1, 0), Saved());
		Progress(1, 1);
		Stage("stage_0-2", "send GameManager clear");
		Assert.Equal((1, 1), Saved());
	}

	[Fact]
	public void EscapePausesResumeGoesOnAndEscapeOnThePanelExits()
	{
		Stage("stage_0-2", "tap", "key Escape");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(Active("UI_Pause"));
		Assert.False(AdmobScript.bannerView.Shown);
		Ball.rigidbody.velocity = new Vector3();
		// With the time scale at 0, a tap does not jump.
		Host.Do("tap");
		Assert.Equal(0f, Ball.rigidbody.velocity.y);

		Host.Do("send GameManager Resume");
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Active("UI_Pause"));
		Host.Do("tap");
		Assert.Equal(5f, Ball.rigidbody.velocity.y);

		Host.Do("hit Wall");
		Host.Do("wait 1.5");
		// After the die panel shows, Escape goes to the select screen.
		Host.Do("key Escape");
		Assert.Equal("Stage_Select", Application.loadedLevelName);
	}

	[Fact]
	public void RestartReloadsAndNextStageMovesOnAcrossChapters()
	{
		Stage("stage_0-2", "hit Wall", "send GameManager Restart");
		Assert.Equal("stage_0-2", Application.loadedLevelName);
		Assert.True(Ball.activeSelf);
		Host.Do("send GameManager NextStage");
		Assert.Equal("stage_0-3", Application.loadedLevelName);
		// NextStage after stage_0-3, the last of chapter 0 by EndStage, goes to stage_1-1.
		Host.Do("send GameManager NextStage");
		Assert.Equal("stage_1-1", Application.loadedLevelName);
	}

	[Fact]
	public void TutorialHoldsTheStageUntilTheFirstTap()
	{
		Stage("stage_0-1");
		// The tutorial keeps GameManager and Level inactive, and no ball clone exists until the
		// first tap.
		Assert.False(Active("GameManager") || Active("Level"));
		Assert.DoesNotContain(Engine.Objects, o => o.name == "Ball(Clone)");

		Host.Do("tap");
		Assert.False(Active("Tuto"));
		Host.Do("wait 0");
		Assert.True(GameManager.manager.ready);
		Assert.Equal(2, GameManager.manager.StarNum);
		Assert.True(Ball.activeSelf);
	}
}

/*
 * Tests the stage select screen reached by a tap on the title. It covers the buttons cloned into
 * the thirty dummy slots, the locks that follow saved progress, and chapter and stage choices sent
 * as messages through the host.
 */
using UnityEngine;
using Xunit;
using static Game;

public class SelectTests
{
	static bool Locked(int stage)
	{
		return Host.Find("Stage_" + stage).transform.FindChild("Lock").gameObject.activeSelf;
	}

	[Fact]
	public void StageSelectBuildsThirtyLabelledButtonsAndEscapeReturnsToTitle()
	{
		Progress(0, 0);
		Play("tap");
		for (int n = 1; n <= 30; n++)
		{
			Transform button = Host.Find("Dummy" + n).transform.GetChild(0);
			Assert.Equal("Stage_" + n, button.gameObject.name);
			Assert.Equal(n.ToString(), button.FindChild("Label").gameObject.GetComponent<UILabel>().text);
			// Chapter 1 shows three buttons, and chapter 2, below, shows two: the StageVal entries
			// set by the host.
			Assert.Equal(n <= 3, button.gameObject.activeSelf);
		}
		Assert.False(Active("StageBtn"));
		Assert.False(Locked(1));
		Assert.True(Locked(2));
		Assert.Equal(1f, Host.Find("UI Camera").transform.localScale.x);

		Host.Do("key Escape");
		Assert.Equal("Main", Application.loadedLevelName);
		Screen.height = 2160;
		Host.Do("tap");
		Assert.Equal(0.9f, Host.Find("UI Camera").transform.localScale.x, 4);
	}

	[Fact]
	public void ChoosingAChapterShowsItsBackAndItsStages()
	{
		Progress(0, 0);
		Play("tap", "send SelectStage SelChapter Chapter2");
		Assert.True(Host.Find("Chapter2").transform.FindChild("Back").gameObject.activeSelf);
		Assert.False(Host.Find("Chapter1").transform.FindChild("Back").gameObject.activeSelf);
		Assert.True(Active("Stage_2"));
		Assert.False(Active("Stage_3"));
		Assert.True(Locked(1));
	}

	[Fact]
	public void ChoosingAnOpenStageLoadsItAndALockedOneDoesNothing()
	{
		Progress(1, 0);
		Play("tap", "send SelectStage SelChapter Chapter2", "send SelectStage SelStage Stage_2");
		// With progress (1, 0), Stage_2 of chapter 2 is still locked, so the level stays; Stage_1
		// then loads stage_1-1.
		Assert.Equal("Stage_Select", Application.loadedLevelName);
		Host.Do("send SelectStage SelStage Stage_1");
		Assert.Equal("stage_1-1", Application.loadedLevelName);
	}

	[Fact]
	public void LocksFollowSavedChapterAndStage()
	{
		Progress(1, 1);
		Play("tap");
		Assert.False(Locked(20));
		Host.Do("send SelectStage SelChapter Chapter2");
		Assert.False(Locked(2));
		Assert.True(Locked(3));

		Progress(0, 0);
		Play("tap", "send SelectStage SelChapter Chapter2");
		Assert.True(Locked(1));
		// StageAllOpen is read on the next SelChapter, which reopens the chapter with every lock
		// off.
		Host.Find("SelectStage").GetComponent<SelectStage>().StageAllOpen = true;
		Host.Do("send SelectStage SelChapter Chapter2");
		Assert.False(Locked(2));
	}
}

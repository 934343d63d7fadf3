/*
 * xUnit tests that drive the game with scripted input and check the title screen's navigation, its
 * delayed quit, and the lone Admob banner.
 */
using UnityEngine;
using Xunit;
using static Game;

public class TitleTests
{
	[Fact]
	public void TapOpensStageSelectAndEscapeQuitsHalfASecondLater()
	{
		Play("tap");
		Assert.Equal("Stage_Select", Application.loadedLevelName);

		Play("key Escape", "wait 0.4");
		Assert.False(Active("UI Camera"));
		Assert.False(Application.quitted);
		// The extra 0.1 brings the wait after Escape to 0.5 seconds, when the quit must have
		// happened.
		Host.Do("wait 0.1");
		Assert.True(Application.quitted);
	}

	[Fact]
	public void FirstAdmobCopyKeepsAHiddenTopBannerAndLaterCopiesDestroyThemselves()
	{
		Play();
		var banner = AdmobScript.bannerView;
		Assert.Equal((Host.AdId, 360, 50, GoogleMobileAds.Api.AdPosition.Top, false), (banner.AdUnitId, banner.Size.Width, banner.Size.Height, banner.Position, banner.Shown));

		banner.Show();
		Host.Do("tap");
		Assert.False(banner.Shown);
		Host.Do("key Escape");
		Assert.Equal("Main", Application.loadedLevelName);
		// Returning to Main loads a fresh Admob copy, which must remove itself.
		Assert.Single(Engine.Objects, o => o.name == "Admob");
		Assert.Same(banner, AdmobScript.bannerView);
	}
}

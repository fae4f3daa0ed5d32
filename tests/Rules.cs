/*
 * Pins down the rules the Jobs tests rest on, each test starting from the same fresh state: coin
 * count-up steps, first and repeat rewards, gear slider rounding, loading with nothing to load,
 * and angle wrapping.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules and branches that the jobs rest on.</summary>
public class Rules : Play
{
	[Fact]
	public void Coins_count_up_by_2_under_500_and_by_10_from_500_dropping_the_rest()
	{
		// 499 counts up by 2 from the first frame and stops at 498 after 249 steps, dropping the
		// odd 1.
		game.callIEnumeratorForCoinsADD(499);
		Assert.Equal(0, game.getCoin());
		Host.Frame(1 / 60f);
		Assert.Equal(2, game.getCoin());
		Do("wait 5");
		Assert.Equal(498, game.getCoin());
		// 500 steps by 10: 498 plus one step is 508, and 50 steps end at 998.
		game.callIEnumeratorForCoinsADD(500);
		Host.Frame(1 / 60f);
		Assert.Equal(508, game.getCoin());
		Do("wait 1");
		Assert.Equal(998, game.getCoin());
	}

	[Fact]
	public void Reward_is_1000_the_first_time_and_200_after_with_the_flags_put_back_from_saved_levels()
	{
		// With level1 and level2 saved, level 1 pays 200, level 2 pays 1000 once and then 200, and
		// level 0 pays 1000.
		PlayerPrefs.SetInt("level1", 1);
		PlayerPrefs.SetInt("level2", 1);
		Program.Load();
		GameManager.currentLevel = 1;
		Assert.Equal(200, game.levelCompleteReward());
		GameManager.currentLevel = 2;
		Assert.Equal(1000, game.levelCompleteReward());
		Assert.Equal(200, game.levelCompleteReward());
		GameManager.currentLevel = 0;
		Assert.Equal(1000, game.levelCompleteReward());
	}

	[Fact]
	public void Gear_slider_thresholds()
	{
		StartLevel(0);
		// Each pair is a slider value and the gear it must snap to; halves round up, so 2.5 gives
		// 3.
		foreach (var (slid, gear) in new[] { ("3.5", 4), ("3.49", 3), ("2.5", 3), ("2.49", 2), ("1.5", 2), ("1.49", 1) })
		{
			Do("slide gear " + slid);
			Assert.Equal(gear, UI_Controller.instance.gareSlider.value);
		}
	}

	[Fact]
	public void Loading_with_an_unknown_name_or_no_level_only_closes_the_panel()
	{
		// An unknown loader name or level -1 just returns to the menu without showing a car.
		Do("UI_Manager.showLoading nothing 0 false", "wait 5.2");
		Assert.Equal("MainMenu", Open());
		Do("UI_Manager.showLoading loadLevel -1 false", "wait 5.2");
		Assert.Equal("MainMenu", Open());
		Assert.False(ui.totalCarsGamePlay[0].activeSelf);
	}

	[Fact]
	public void ClampAngle_wraps_once_then_clamps()
	{
		// One 360 wrap is applied before clamping: 370 gives 10, -370 gives -10, and 760 gives 400
		// rather than 40.
		Assert.Equal(10, MoveCamera.ClampAngle(370, -20, 80));
		Assert.Equal(-10, MoveCamera.ClampAngle(-370, -20, 80));
		Assert.Equal(400, MoveCamera.ClampAngle(760, -1000, 1000));
	}
}

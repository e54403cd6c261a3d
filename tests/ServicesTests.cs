/*
 * Checks service singletons against fixed expected values: number formatting with letter suffixes
 * and digit grouping, cash balances stored through csPlayerSecure, offerwall rewards with their
 * once-a-day gate, and localization lookup. Each test relies on TestBase resetting the engine and
 * PlayerPrefs first, so every stored key starts empty.
 */
using System;
using UnityEngine;
using Xunit;

public class ServicesTests : TestBase
{
	[Fact]
	public void NumberConverterGivesUnitsDecimalsAndDigitGroups()
	{
		Assert.Equal("999", csStringNumberConverter.ConvertStringToAlphabet(999, 2));
		// The value is cut, not rounded: 1239 becomes 1.239 thousands, which is shown as 1.23 with
		// the A suffix.
		Assert.Equal("1.23A", csStringNumberConverter.ConvertStringToAlphabet(1239, 2));
		Assert.Equal("5.00B", csStringNumberConverter.ConvertStringToAlphabet(5000000, 2));
		Assert.Equal("12.3C", csStringNumberConverter.ConvertStringToAlphabet(12345678901L, 1));
		// Each suffix letter is a further factor of 1000, so Z stands for 10^78 and the next step,
		// 10^81, rolls over to the two-letter AA.
		Assert.Equal("1.00Z", csStringNumberConverter.ConvertStringToAlphabet(BigInteger.Parse("1" + new string('0', 78)), 2));
		Assert.Equal("1.00AA", csStringNumberConverter.ConvertStringToAlphabet(BigInteger.Parse("1" + new string('0', 81)), 2));
		Assert.Equal("1,234,567", csStringNumberConverter.CreateDigitString(1234567));
		Assert.Equal("123", csStringNumberConverter.CreateDigitString(123));
	}

	[Fact]
	public void CashBalancesClampAtZeroAndReadThePrefix()
	{
		var cash = csCashItemInfoManager.GetInstance();
		Assert.Equal("30", cash.AddItemCount("K", 30).ToString());
		Assert.Equal("0", cash.AddItemCount("K", -50).ToString());
		cash.SetItemCount("K", 30);
		Assert.Equal("0", cash.SubItemCount("K", 50).ToString());
		// Subtracting from a key that was never set gives null rather than zero.
		Assert.Null(cash.SubItemCount("Empty", 5));
		// A stored value with the Cash_ prefix is read as its number, 42, and adding 8 then gives
		// 50.
		csPlayerSecure.GetInstance().SetString("K", "Cash_42");
		Assert.Equal("42", cash.GetItemCount("K").ToString());
		Assert.Equal("50", cash.AddItemCount("K", 8).ToString());
		// A negative stored value reads as 0, and the stored string is rewritten to 0 as well.
		csPlayerSecure.GetInstance().SetString("K", "-7");
		Assert.Equal("0", cash.GetItemCount("K").ToString());
		Assert.Equal("0", csPlayerSecure.GetInstance().GetString("K"));
	}

	[Fact]
	public void OfferwallCountsReportsOnceADayAndRewardsOutsideThePlayScene()
	{
		var offerwall = csSolrofenOfferwallManager.GetInstance();
		var missionKey = "MissionCount_" + DateTime.Now.ToShortDateString();
		csPlayerSecure.GetInstance().SetString("CharacterGem", "10");
		offerwall.RewardReceivedDispatcher(csSolrofenOfferwallManager.RewardOfferwallType.RewardOfferwallType_TNK, "5");
		offerwall.RewardReceivedDispatcher(csSolrofenOfferwallManager.RewardOfferwallType.RewardOfferwallType_Nas, "7");
		// The gems add up to 10+5+7+0=22, but the zero reward is left out of the mission count, so
		// it is 2.
		offerwall.RewardReceivedDispatcher(csSolrofenOfferwallManager.RewardOfferwallType.RewardOfferwallType_Tapjoy, "0");
		Assert.Equal("22", csPlayerSecure.GetInstance().GetString("CharacterGem"));
		Assert.Equal("2", csPlayerSecure.GetInstance().GetString(missionKey));
		Assert.Equal(2, offerwall.GetOfferWallCountReport());

		// The daily check depends on synced server time, so it runs first.
		csTimeSyncManager.GetInstance().CheckServerTime(false);
		Assert.True(offerwall.IsEnableGetRewardOfferwall());
		offerwall.DoneOfferWallToday();
		Assert.False(offerwall.IsEnableGetRewardOfferwall());
		// An older stored day makes the reward available again.
		csPlayerSecure.GetInstance().SetString("CURRENT_DAY_STRING", "19990101");
		Assert.True(offerwall.IsEnableGetRewardOfferwall());
	}

	[Fact]
	public void LocalizationGivesKoreanTextAndLanguageIndex()
	{
		Assert.Equal("시간", LO.String("LO_KEY_41"));
		var lang = Environment.GetEnvironmentVariable("LANG");
		try
		{
			Environment.SetEnvironmentVariable("LANG", "ko_KR.UTF-8");
			Assert.Equal(1, LO.GetLanguageIndex());
			Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
			Assert.Equal(4, LO.GetLanguageIndex());
		}
		finally
		{
			// Restores LANG even when an assertion fails, so later tests see the original locale.
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}
}

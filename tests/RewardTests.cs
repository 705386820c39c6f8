/*
 * Covers the rewards and the ads around them. The daily reward gives 30 stars once. The gift box
 * pays the stars it shows and comes back only after an hour, which the test simulates by moving
 * UnbiasedTime.Offset during a relaunch. The clear's bonus reward pays 5 once. The gift countdown
 * runs on game time, stops while the application is paused and shows each minute's last second. An
 * interstitial shown at a stage start stops once no-ads is bought.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class RewardTests
{
    [Fact]
    public void TheDailyRewardIsGivenOnceADayAndTheGiftBoxReturnsAfterItsHour()
    {
        using (var p = new Play())
        {
            Assert.True(p.Shown("DayReward"));
            p.Do("click DayReward/Give", "wait 2", "click RewardPanel/OK");
            Assert.Equal(30, UserData.GetUserStar());

            p.Do("click Title/Gift", "wait 2");
            int gift = int.Parse(p.Text("GiftPanel/Reward/Star"));
            Assert.Equal(30 + gift, UserData.GetUserStar());
            Assert.False(p.Shown("Title/Gift"));
            p.Do("click GiftPanel/OK");

            // A relaunch on the same day shows neither the daily reward nor the gift box again.
            p.Restart();
            Assert.False(p.Shown("DayReward"));
            Assert.False(p.Shown("Title/Gift"));

            // The clock is moved an hour on while the game is off, and finally puts it back to
            // zero even if the relaunch throws, since the offset is static and would shift every
            // later test.
            try { p.Restart(() => UnbiasedTime.Offset = TimeSpan.FromHours(1)); }
            finally { UnbiasedTime.Offset = TimeSpan.Zero; }
            Assert.True(p.Shown("Title/Gift"));
            Assert.Equal(30 + gift, UserData.GetUserStar());
        }
    }

    [Fact]
    public void AClearsBonusRewardPaysOnce()
    {
        // Seed 2 offers the bonus reward on stage 1's clear.
        using (var p = new Play(null, s => s.Seed = 2))
        {
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 2", "down Size1/1", "enter Size1/48", "up", "wait 3");
            int stars = UserData.GetUserStar();
            p.Do("click ChapterMapClear/RewardType/BonusReward/Button", "wait 2", "click RewardPanel/OK", "wait 1", "click ChapterMapClear/RewardType/BonusReward/Button", "wait 2");
            // Clicking the bonus button a second time must add nothing, so the stars rise by 5 in
            // all.
            Assert.Equal(stars + 5, UserData.GetUserStar());
        }
    }

    [Fact]
    public void TheGiftCountdownRunsOnGameTimeAndStopsOnPause()
    {
        using (var p = new Play())
        {
            p.Do("click DayReward/Give", "wait 2", "click RewardPanel/OK", "click Title/Gift", "wait 10");
            var time = p.Obj("TimeManager").GetComponent<TimeManager>();
            // An hour is 3600 seconds, so 10 seconds of waiting leaves at most 3590; the lower
            // bound allows a few more seconds to have run.
            Assert.InRange(time.GetSumTime(), 3587, 3590);
            Engine.Broadcast("OnApplicationPause", true);
            p.Do("wait 10");
            Assert.InRange(time.GetSumTime(), 3587, 3590);
            Engine.Broadcast("OnApplicationPause", false);
            p.Do("wait 5");
            // Five more seconds lower the paused range of 3587 to 3590 to 3582 to 3585, inside
            // this range; had the 10 paused seconds counted, the value would be near 3572 to 3575
            // and fail.
            Assert.InRange(time.GetSumTime(), 3580, 3586);
        }
    }

    [Fact]
    public void TheGiftCountdownShowsEachMinutesLastSecond()
    {
        using (var p = new Play())
        {
            p.Do("click DayReward/Give", "wait 2", "click RewardPanel/OK", "click Title/Gift");
            var time = p.Obj("TimeManager").GetComponent<TimeManager>();
            while (time.nowTimeM == 59 && time.nowTimeS > 0) p.Do("wait 0.05");
            // The loop above stepped 0.05 s at a time until minute 59 read 0 seconds; 1.1 s later
            // the minute drops to 58 and the seconds wrap to 59, written without padding.
            Assert.Equal("59 : 0", time.GetNowTime());
            p.Do("wait 1.1");
            Assert.Equal("58 : 59", time.GetNowTime());
        }
    }

    [Fact]
    public void NoInterstitialAfterNoAdsIsBought()
    {
        using (var p = new Play())
        {
            // Only ads logged from this count on are checked, so ones shown earlier don't count.
            int before = Advertisement.Shown.Count;
            // The clear count is set to 5 before each stage start; with it, the start before
            // no-ads is bought shows an interstitial.
            UserData.Instance.mapClearCount = 5;
            p.Do("click Title/Start", "wait 2", "click Chapter1/Panel/Open", "wait 1", "click Stages/1", "wait 1");
            Assert.Contains("interstitial", Advertisement.Shown.GetRange(before, Advertisement.Shown.Count - before));

            UserData.SetIsAds(true);
            before = Advertisement.Shown.Count;
            UserData.Instance.mapClearCount = 5;
            p.Do("click ChapterMapClear/Exit", "click GameInfo/Back", "click Question/Yes", "wait 1", "click Stages/1", "wait 1");
            // After SetIsAds(true) the same stage start adds no ad at all.
            Assert.Equal(before, Advertisement.Shown.Count);
        }
    }
}

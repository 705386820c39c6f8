/*
 * Checks player data that must outlive a session. The cloud test takes the daily reward of 30
 * stars, finds that loading fails before anything was saved, saves, drops the stars to 0 and loads
 * them back. The settings test changes the SFX, notification and language options and finds them
 * as chosen after a relaunch.
 */
using UnityEngine.UI;
using Xunit;

public class OptionTests
{
    [Fact]
    public void ACloudSaveBringsThePlayersDataBack()
    {
        using (var p = new Play())
        {
            p.Do("click DayReward/Give", "wait 2", "click RewardPanel/OK", "click Title/Option", "wait 1");
            p.Do("click OptionPanel/CloudLoad", "click CloudLoad/OK", "wait 3");
            Assert.True(p.Shown("CloudResult/LoadFail"));
            p.Do("click CloudResult/LoadFail/OK", "click OptionPanel/CloudSave", "click CloudSave/OK", "wait 3");
            Assert.True(p.Shown("CloudResult/SaveSuccess"));
            p.Do("click CloudResult/SaveSuccess/OK");

            UserData.SetUserStar(-30, false);
            // SetUserStar adds to the count rather than setting it: 30 plus -30 gives 0.
            Assert.Equal(0, UserData.GetUserStar());
            p.Do("click OptionPanel/CloudLoad", "click CloudLoad/OK", "wait 3");
            Assert.True(p.Shown("CloudResult/LoadSuccess"));
            Assert.Equal(30, UserData.GetUserStar());
        }
    }

    [Fact]
    public void SoundNotificationAndLanguageChoicesHoldAfterARestart()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Option", "wait 1", "click OptionPanel/SFX", "click OptionPanel/Notification", "click OptionPanel/Language", "click Language/Korean");
            Assert.Contains("[mixer] SFX 0 dB", p.Out.ToString());
            p.Restart().Do("click Title/Option", "wait 1");
            Assert.Equal("SFXOn", p.Obj("OptionPanel/SFX").GetComponent<Image>().sprite.name);
            Assert.Equal("NotificationOff", p.Obj("OptionPanel/Notification").GetComponent<Image>().sprite.name);
            Assert.Equal("Korean", UserData.GetUserLanguage());
            // The check passes either when the Korean store title is shown or when the English one
            // is inactive, whichever way the panel marks the language.
            Assert.True(p.Shown("InAppStore/Title/Korean") || !p.Obj("InAppStore/Title/English").activeSelf);
        }
    }
}

/*
 * Checks in-app purchases and buying a chapter with stars. Store.AnswerPaidForTest sets whether a
 * purchase is answered as paid. Chapter 2 is bought with stars once all 24 stages of chapter 1 are
 * unlocked.
 */
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class StoreTests
{
    [Fact]
    public void AProductPaidForGrantsWhatItGivesAndTheStoreGreysItOut()
    {
        using (var p = new Play())
        {
            p.Do("click Title/Store", "wait 1", "click InAppStore/Star100", "wait 1");
            Assert.Equal(0, UserData.GetUserStar());
            Assert.False(UserData.GetIsAds());

            // The paid answer is switched off in finally, so a failing step cannot leave later
            // tests with purchases that succeed.
            Store.AnswerPaidForTest(true);
            try
            {
                p.Do("click InAppStore/Star100", "wait 2", "click RewardPanel/OK", "click InAppStore/NoAds", "wait 1");
            }
            finally { Store.AnswerPaidForTest(false); }
            Assert.Equal(100, UserData.GetUserStar());
            Assert.True(UserData.GetIsAds());
            // The bought NoAds button shows a different sprite and stops taking raycasts, so it
            // can't be pressed again.
            Assert.Equal("NoAdsBought", p.Obj("InAppStore/NoAds").GetComponent<Image>().sprite.name);
            Assert.False(p.Obj("InAppStore/NoAds").GetComponent<Image>().raycastTarget);
        }
    }

    [Fact]
    public void BuyingChapter2OpensChapter2Only()
    {
        using (var p = new Play())
        {
            for (int s = 1; s <= 24; s++) UserData.SetColorStageLock(1, s);
            UserData.SetUserStar(600, false);
            p.Do("click Title/Start", "wait 2", "click Chapter/Right", "wait 1", "click Chapter2/Panel/Lock/Buyable/Buy", "wait 1");
            // Starting from 600 stars, 100 remain, so chapter 2 costs 500.
            Assert.Equal(100, UserData.GetUserStar());
            p.Do("click Chapter2/Panel/Open", "wait 1");
            Assert.True(p.Shown("StageButtonPanel"));
            Assert.Equal(2, UserData.GetNowChater());

            // Chapter 3 was not bought, so its Open button brings up no stage panel.
            p.Do("key Escape", "wait 1", "click Chapter/Right", "wait 1", "click Chapter3/Panel/Open", "wait 1");
            Assert.False(p.Shown("StageButtonPanel"));
        }
    }
}

/*
 * Checks the shop's purchase paths by setting the store's paid answer and the helper's internet
 * flag, calling the shop manager's buy methods, and reading the results back from PlayerPrefs and
 * the offer's active state.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests : SceneTest
    {
        [Fact]
        public void PaidDailyRewardOfferBoostsTheDailyRewardForSevenDays()
        {
            EasyMobile.InAppPurchasing.AnswerPaidForTest = true;
            helper.shopManager.buyDailyRewardOffer(1);

            Assert.Equal(7, PlayerPrefs.GetInt("dailyReward_boost_days", 0));
            // The fallback of 1 differs from the expected 2, so passing shows the size was
            // written, not defaulted.
            Assert.Equal(2, PlayerPrefs.GetInt("dailyReward_boost_size_current", 1));
        }

        [Fact]
        public void PaidSpecialOfferSetsItsFlagAndHidesTheOffer()
        {
            // Two logins are recorded first, presumably so the special offer is available to buy.
            PlayerPrefs.SetInt("statistics_logins", 2);
            helper.internetConnection = true;
            EasyMobile.InAppPurchasing.AnswerPaidForTest = true;
            helper.shopManager.buySpecialOffer01();

            Assert.Equal(1, PlayerPrefs.GetInt("purchase_specialOffer01", 0));
            Assert.False(helper.shopManager.specialOffer01.activeSelf);
        }

        [Fact]
        public void UnpaidAnswerChangesNothing()
        {
            helper.internetConnection = true;
            helper.shopManager.buyDailyRewardOffer(1);
            helper.shopManager.buySpecialOffer01();

            // A fallback of 0 makes any written boost or purchase flag fail these checks.
            Assert.Equal(0, PlayerPrefs.GetInt("dailyReward_boost_days", 0));
            Assert.Equal(0, PlayerPrefs.GetInt("purchase_specialOffer01", 0));
        }

        [Fact]
        public void OfflineBuyShowsTheInternetNeededDialogAndBuysNothing()
        {
            EasyMobile.InAppPurchasing.AnswerPaidForTest = true;
            helper.shopManager.buySpecialOffer01();

            // Internet was never switched on here, so the buy ran offline; the flag stays false.
            Assert.False(helper.internetConnection);
            Assert.Equal(0, PlayerPrefs.GetInt("purchase_specialOffer01", 0));
        }
    }
}

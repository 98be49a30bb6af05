/*
 * Checks the shop through full runs and in isolation. ShopTests opens the shop through the Shop
 * button's handler and buys an in-app pack, gem products, the daily gift and the video-rewarded
 * gems stack. It reads the outcome from the gem counter last printed and from the transactions and
 * purchases saved in CLOUD_DATA. ShopRuleTests loads a hand-built scene to buy one pack that is
 * paid and then one that is not. It also checks that PremiumCurrencyAccess sums its transactions
 * into the gem amount and refuses a spend beyond it.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// A call command invokes OnButtonClicked on the object at this path.
        /// </summary>
        private const string OpenShop = "call buttonsHolder/Shop OnButtonClicked";

        [Fact]
        public void AnInAppPackAnsweredUnpaidShowsTheFailureAndGivesNoGems()
        {
            using var run = new GameRun();
            // No purchase is set to be paid in this run, so the failure text shows and neither
            // gems nor a purchase is recorded.
            string output = run.Play("wait 1", OpenShop, "click Wallet/buyButton", "show");
            Assert.Contains("InAppManager/resultPopup/infoText: Something went wrong. Sorry.", output);
            Assert.Equal(0, ShownGems(output));
            Assert.Equal(0, Cloud(run)["PREMIUM_CURRENCY_TRANSACTIONS"].Count);
            Assert.Equal(0, Cloud(run)["IN_APP_PURCHASES_DATA"].Count);
        }

        [Fact]
        public void GemsProductsAreBoughtWithEnoughGemsAndRefusedWithout()
        {
            using var run = new GameRun();
            // The snapshot holds one 70-gem transaction: PocketBooster takes 30 and ExtraEnginners
            // 40, leaving 0, so TimeSkipper is refused and adds no transaction.
            run.PutCloudSnapshot("{\"PREMIUM_CURRENCY_TRANSACTIONS\":[{\"GUID_KEY\":\"a\",\"AMOUNT_KEY\":\"70\"}]}", DateTime.UtcNow.AddMinutes(1));
            string output = run.Play("wait 1", OpenShop, "click PocketBooster/buyButton", "click ExtraEnginners/buyButton", "click TimeSkipper/buyButton", "show");
            Assert.Equal(0, ShownGems(output));
            Assert.Equal(new[] { 70, -30, -40 }, Amounts(run));
            Assert.Equal("1", Cloud(run)["COMMON_VARIABLES"]["POCKET_BOOSTER_LEVEL"].Value);
        }

        [Fact]
        public void TheDailyGiftIsGivenOnceADay()
        {
            using var run = new GameRun();
            // The second click on the same day gives nothing: 5 gems in all, with the next gift a
            // day away.
            string output = run.Play("wait 1", OpenShop, "click DailyGift/buyButton", "click DailyGift/buyButton", "show");
            Assert.Equal(5, ShownGems(output));
            Assert.Contains("DailyGift/target: Next gift in 23h 59m", output);

            // A new run on the same day still finds the gift not due, and the gems stay at 5.
            output = run.Play("wait 1", OpenShop, "click DailyGift/buyButton", "show");
            Assert.Equal(5, ShownGems(output));
        }

        // A video is rewarded 75 % of the time and a failed one may leave the next not ready for a minute,
        // which greys the button out: the test calls the button's handler a few times.
        [Fact]
        public void TheGemsStackGivesGemsForEachRewardedVideo()
        {
            using var run = new GameRun();
            // Each collected video adds one 5-gem transaction, and the counter shown must equal
            // their sum.
            var watch = Enumerable.Repeat("call GemsStack/buyButton OnBuyButtonClicked", 6);
            string output = run.Play(new[] { "wait 1", OpenShop }.Concat(watch).Append("show").ToArray());
            var amounts = Amounts(run);
            Assert.NotEmpty(amounts);
            Assert.All(amounts, a => Assert.Equal(5, a));
            Assert.Equal(amounts.Sum(), ShownGems(output));
        }

        // The top panel's gems counter, as last shown.
        private static int ShownGems(string output)
        {
            // The counter is printed at each show, so the last match is the latest value.
            return int.Parse(Regex.Matches(output, @"premiumCurrencyAmountText: (\d+)").Last().Groups[1].Value);
        }

        private static JSONNode Cloud(GameRun run)
        {
            return JSONNode.Parse(run.Pref("CLOUD_DATA"));
        }

        private static int[] Amounts(GameRun run)
        {
            var transactions = Cloud(run)["PREMIUM_CURRENCY_TRANSACTIONS"];
            // Reads each saved transaction's AMOUNT_KEY as an int, in the order saved.
            return Enumerable.Range(0, transactions.Count).Select(i => transactions[i]["AMOUNT_KEY"].AsInt).ToArray();
        }
    }

    [Collection("Game state")]
    public class ShopRuleTests
    {
        [Fact]
        public void APaidPackGrantsItsGemsOnceAndIsRecorded()
        {
            using var data = new GameData();
            // InAppManager.Instance is cleared before the scene loads and again at the end, so
            // neither this test nor a later one sees another's manager.
            InAppManager.Instance = null;
            // The registered scene creates the objects the purchase path uses and wires the UI and
            // the UnityIAP prefab into the manager; the empty second scene is loaded at the end to
            // replace them.
            SceneManager.Register("ShopRuleTests", () =>
            {
                new GameObject("PremiumCurrencyAccess", typeof(PremiumCurrencyAccess));
                new GameObject("DebugConsole", typeof(DebugConsoleManager));
                new GameObject("CA", typeof(CA.CA));
                new GameObject("RVPlugin", typeof(RV.RVPlugin));
                var root = new GameObject("InAppManager", typeof(InAppManager), typeof(InAppManagerUI));
                var manager = root.GetComponent<InAppManager>();
                manager.ui = root.GetComponent<InAppManagerUI>();
                manager.unityIAP = SceneManager.CreatePrefab("InAppManager_UnityIAP", typeof(InAppManager_UnityIAP)).GetComponent<InAppManager_UnityIAP>();
            });
            SceneManager.Register("ShopRuleTestsEnd", () => { });
            SceneManager.LoadScene("ShopRuleTests");
            // One frame lets the scene's objects start.
            Player.Frame();
            try
            {
                // The result popup's text, found even while it is inactive.
                var info = GameObject.Find("InAppManager").GetComponentInChildren<TMPro.TextMeshProUGUI>(true);

                // Only the next purchase is made paid, with a receipt string: the Backpack adds
                // 300 gems and is recorded as bought.
                StandInStore.PayNextPurchase("receipt");
                InAppManager.Instance.BuyProduct(InAppProduct.Backpack);
                Assert.Equal(300, PremiumCurrencyAccess.Instance.CurrencyAmmount);
                Assert.True(StoredDataHelper.IAPs.IsInAppBought(InAppProduct.Backpack));
                Assert.Contains("You have bought\nBackpack", info.text);

                // The second purchase is not paid, so it shows the failure and the gems stay at
                // 300.
                InAppManager.Instance.BuyProduct(InAppProduct.Backpack);
                Assert.Equal(300, PremiumCurrencyAccess.Instance.CurrencyAmmount);
                Assert.Equal("Something went wrong. Sorry.", info.text);
            }
            finally
            {
                SceneManager.LoadScene("ShopRuleTestsEnd");
                Player.Frame();
                InAppManager.Instance = null;
            }
        }

        [Fact]
        public void GemsAreTheSumOfTheTransactionsAndASpendBeyondThemIsRefused()
        {
            using var data = new GameData();
            var wallet = new GameObject("PremiumCurrencyAccess").AddComponent<PremiumCurrencyAccess>();
            try
            {
                // 30 + 20 = 50 gems; a spend of 60 is refused and writes nothing, while a spend of
                // 50 leaves 0 and is stored as -50.
                wallet.AddTransaction(30, "test", PremiumCurrencyAccess.TransactionSource.DailyGift);
                wallet.AddTransaction(20, "test", PremiumCurrencyAccess.TransactionSource.VideoAd);
                Assert.Equal(50, wallet.CurrencyAmmount);

                Assert.False(wallet.TrySpend(60, "test"));
                Assert.True(wallet.TrySpend(50, "test"));
                Assert.Equal(0, wallet.CurrencyAmmount);
                Assert.Equal(new[] { 30, 20, -50 }, data.Facade.PremiumCurrencyTransactions.Select(t => t.Amount));
            }
            finally
            {
                UnityEngine.Object.DestroyImmediate(wallet.gameObject);
            }
        }
    }
}

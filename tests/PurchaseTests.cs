/*
 * Tapping the ad-free purchase page in main runs the billing flow. With no store set up, it logs a
 * failed purchase, leaves the admob product unbought, and keeps the page open in main.
 */
using System.Collections.Generic;
using OBTAVEL;
using OBTAVEL.IAP;
using Play;
using Xunit;

namespace Tests
{
    [Collection("game")]
    public class PurchaseTests : GameTest
    {
        [Fact]
        public void ThePurchasePageBuysNothingAndStays()
        {
            SwitchTo(Scenes.main);
            // The page object's name is given exactly as it appears in the scene.
            Host.Click("Page без рекламы");
            List<string> lines = Since();
            Assert.Contains("[log] Buy me", lines);
            Assert.Contains("[error] BillingManager: Set up OpenIAB", lines);
            Assert.Contains("[log] BillingManager: Trying to purchase admob", lines);
            Assert.Contains("[log] BillingManager: purchase failed", lines);
            Assert.False(BillingManager.IsPurchased(Products.SKU_ADMOB));
            Assert.True(Host.Find("Page без рекламы").activeSelf);
            Assert.Equal("main", Scene);
        }
    }
}

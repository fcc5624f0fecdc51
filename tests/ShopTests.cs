/*
 * Exercises the shop scene's StoreController. Tests tap the pack buttons while the engine host's
 * store either pays or declines, then check the tickets, the popups, the analytics events and the
 * button states. TestGame.Open resets StorePays to false, so a test that needs a completed
 * purchase sets it only after opening.
 */
using Project.Constants;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Program;

public class ShopTests
{
    /// <summary>
    /// Returns the shop's StoreController after a fresh start, so each caller begins with 50
    /// tickets and a store that declines.
    /// </summary>
    private static StoreController OpenShop()
    {
        TestGame.Open();
        TestGame.Load(GameConstants.ShopSceneName);
        return Object.FindObjectOfType<StoreController>();
    }

    [Fact]
    public void ShopShowsTheStorePricesAndReportsTheVisit()
    {
        var store = OpenShop();
        // Each button's Price child shows the store's price, and the veteran pack's label shows
        // its 50 tickets.
        Assert.Equal("$0.99", store.StarterPackButton.transform.Find("Price").GetComponent<Text>().text);
        Assert.Equal("$1.99", store.VeteranPackButton.transform.Find("Price").GetComponent<Text>().text);
        Assert.Equal("$4.99", store.InfiniteEnergyButton.transform.Find("Price").GetComponent<Text>().text);
        Assert.Equal("50", store.VeteranPackButton.transform.Find("TicketsAmount").GetComponentInChildren<Text>().text);
        Assert.True(TestGame.Sent("screen_visit"));
    }

    [Fact]
    public void UnpaidPurchaseBringsTheConnectionLostPopup()
    {
        var store = OpenShop();
        Tap(store.StarterPackButton);
        EngineHost.RunSeconds(0.5f);
        // With the store declining, a tap shows the connection-lost popup within half a second and
        // locks the store canvas.
        Assert.Equal((1f, true, false), (store.ConnectionLostCanvas.alpha, store.ConnectionLostCanvas.interactable, store.StoreCanvas.interactable));
        Assert.True(TestGame.Sent("purchase_failed"));
        // The failed purchase sends purchase_failed and leaves the tickets at 50.
        Assert.Equal(50, EnergyManager.Instance.EnergyData.Amount);
    }

    [Theory]
    [InlineData("StarterPack", 70, "+20")]
    [InlineData("VeteranPack", 100, "+50")]
    public void PaidPackAddsTicketsWithItsToaster(string pack, int tickets, string toaster)
    {
        var store = OpenShop();
        // StorePays is set after OpenShop because Open resets it to false.
        EngineHost.StorePays = true;
        Tap(Find<Button>(pack));
        // The starter pack adds 20 and the veteran pack 50 to the starting 50, giving 70 and 100,
        // and the toaster shows the gain.
        Assert.Equal(tickets, EnergyManager.Instance.EnergyData.Amount);
        Assert.Equal(toaster, store.ToasterAnimator.GetComponentInChildren<Text>().text);
        Assert.True(store.ToasterAnimator.GetBool("Up"));
        Assert.True(TestGame.Sent("purchase_successful"));
        EngineHost.RunSeconds(3);
        // Three seconds later the popup has faded out and the store is interactable again.
        Assert.Equal((0f, true), (store.PopupCanvas.alpha, store.StoreCanvas.interactable));
    }

    [Fact]
    public void PaidInfinitePackMakesTicketsInfiniteAndLocksThePacks()
    {
        var store = OpenShop();
        EngineHost.StorePays = true;
        Tap(store.InfiniteEnergyButton);
        Assert.True(EnergyManager.Instance.EnergyData.IsInfinite);
        // Once infinite energy is bought, all three pack buttons are disabled.
        Assert.Equal((false, false, false), (store.StarterPackButton.interactable, store.VeteranPackButton.interactable, store.InfiniteEnergyButton.interactable));
    }

    [Fact]
    public void StoreThatCannotStartSendsItsEventAndRefusesPurchases()
    {
        TestGame.Open();
        // Emptying the catalogue before the shop loads makes the store fail to start, so the
        // failure event is sent and the prices stay blank.
        EngineHost.StoreCatalogue.Clear();
        TestGame.Load(GameConstants.ShopSceneName);
        var store = Object.FindObjectOfType<StoreController>();
        Assert.True(TestGame.Sent("shop_initialization_failed"));
        Assert.Equal("", store.StarterPackButton.transform.Find("Price").GetComponent<Text>().text);

        // Even with StorePays on, a purchase from a store that did not start adds no tickets and
        // brings up the connection-lost popup.
        EngineHost.StorePays = true;
        Tap(store.StarterPackButton);
        EngineHost.RunSeconds(0.5f);
        Assert.Equal(50, EnergyManager.Instance.EnergyData.Amount);
        Assert.True(store.ConnectionLostCanvas.interactable);
    }
}

/*
 * Sends Unity Analytics events for game launch, level fail and clear, shop visits, purchases and
 * shop setup failures through one eagerly created shared instance. Every payload carries the
 * player id from GlobalVariables, the running platform and the current UTC time, plus fields for
 * that event. Standard events go through the AnalyticsEvent helpers, while purchase and
 * shop-failure events go through Analytics.CustomEvent with fixed names.
 */
using System;
using System.Collections.Generic;
using Project.Constants;
using UnityEngine;
using UnityEngine.Analytics;

public class EventManager
{
    // Event manager can be accessed everywhere
    private static EventManager _instance = new EventManager();

    /// <summary>
    /// Private, so the static field holds the only instance, built when the type is first used.
    /// </summary>
    private EventManager()
    {
    }

    public static EventManager Instance
    {
        get { return _instance; }
    }

    public void SendGameLaunchedEvent()
    {
        AnalyticsEvent.GameStart(new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow}
        });
    }

    public void SendCampaignLevelFailedEvent(string sceneName, CampaignLevelData lastRunData,
        CampaignLevelData savedCampaignLevelData)
    {
        // The level fields come from the finished run only: its id, attempt count, stops picked
        // and whether it ended cleared.
        AnalyticsEvent.LevelFail(sceneName, new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow},
            {"level_id", lastRunData.LevelId},
            {"attempts", lastRunData.Attempts},
            {"stops_picked", lastRunData.MaxStopsPicked},
            {"is_cleared", lastRunData.IsCleared}
        });
    }

    public void SendCampaignLevelClearedEvent(string sceneName, CampaignLevelData lastRunData,
        CampaignLevelData savedCampaignLevelData)
    {
        // best_clear_time is a nullable int, so it is null when the run has no recorded time.
        AnalyticsEvent.LevelComplete(sceneName, new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow},
            {"level_id", lastRunData.LevelId},
            {"attempts", lastRunData.Attempts},
            {"stops_picked", lastRunData.MaxStopsPicked},
            {"best_clear_time", lastRunData.BestClearingTimeInSeconds}
        });
    }

    public void SendShopAccessedEvent()
    {
        // Reported as a visit to the screen named shop.
        AnalyticsEvent.ScreenVisit("shop", new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow}
        });
    }

    public void SendPurchaseSuccessEvent(string itemId, string transactionId, string receipt)
    {
        // Passes the store's transaction id and receipt strings through unchanged, next to the
        // product id.
        Analytics.CustomEvent("purchase_successful", new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow},
            {"item_id", itemId},
            {"transactionId", transactionId},
            {"receipt", receipt}
        });
    }

    public void SendPurchaseFailedEvent(string itemId, string reason)
    {
        // The reason text is sent exactly as the caller gives it.
        Analytics.CustomEvent("purchase_failed", new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow},
            {"item_id", itemId},
            {"reason", reason}
        });
    }

    public void SendShopInitializationFailedEvent(string reason)
    {
        Analytics.CustomEvent("shop_initialization_failed", new Dictionary<string, object>
        {
            {"player_id", GlobalVariables.PlayerId},
            {"platform", Application.platform},
            {"date", DateTime.UtcNow},
            {"reason", reason}
        });
    }
}

namespace Project.Constants
{
    /// <summary>
    ///     Class used to store all constant variables relative to the game
    /// </summary>
    public class GameConstants
    {
        public const bool PlayGamesDebugLogsEnabled = true;

        /// <summary>
        /// Larger than MaxEnergy on purpose of the cap's scope: the cap only limits time-based
        /// rewards, so new players begin at 50.
        /// </summary>
        public const int StartEnergyBonus = 50;
        public const int MaxEnergy = 10;
        public const int MinutesBetweenEnergyRewarded = 20;

        /// <summary>
        /// StoreManager.AwardPurchase uses the same literal amounts; keep both in step.
        /// </summary>
        public const int EnergyPack1Amount = 20;
        public const int EnergyPack2Amount = 50;

        public const string ShopSceneName = "05 - Shop";
        public const string CampaignSelectSceneName = "04 - CampaignSelect";
        public const string MainMenuSceneName = "02 - MainMenu";
    }
}

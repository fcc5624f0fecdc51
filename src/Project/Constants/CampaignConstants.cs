/*
 * Scene names for the campaign menu and a two-placeholder campaign level scene pattern.
 */
namespace Project.Constants
{
    public class CampaignConstants
    {
        public const string MenuSceneName = "04 - CampaignSelect";
        public const string CampaignSceneName = "10 - Campaign {0}-{1}";
    }
}

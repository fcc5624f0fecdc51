/*
 * Serializable progress for one level, kept in CampaignData.Levels and merged field by field by
 * CampaignLevelProgress; the nullable date and best time stay null until set.
 */
using System;

/// <summary>
///     Campaign level progress data
/// </summary>
[Serializable]
public class CampaignLevelData
{
    public CampaignLevelData()
    {
    }

    public int LevelId { get; set; }

    public int LevelWorld { get; set; }

    public int LevelNumber { get; set; }

    public bool IsCleared { get; set; }

    public DateTime? FirstClearedDate { get; set; }

    public int MaxStopsPicked { get; set; }

    public int? BestClearingTimeInSeconds { get; set; }

    public int Attempts { get; set; }
}

/*
 * Serializable campaign save record with last and highest level ids, play timestamps and per-level
 * progress, which CampaignProgress writes with the binary formatter.
 */
using System;
using System.Collections.Generic;

/// <summary>
///     Campaign progress data
/// </summary>
[Serializable]
public class CampaignData
{
    public CampaignData()
    {
    }

    public DateTime LastPlayed { get; set; }

    public DateTime TotalPlayTime { get; set; }

    public int LastLevelPlayed { get; set; }

    public int HighestLevelCleared { get; set; }

    public List<CampaignLevelData> Levels { get; set; }
}

/*
 * Merges one level's latest run with its stored progress, keeping the better value of each field;
 * CampaignProgress calls it for each level while saving.
 */
using System;
using UnityEngine;

namespace Project.Core
{
    /// <summary>
    ///     Handles saving data for each campaign level. Includes StarRatings and Score Records
    /// </summary>
    public class CampaignLevelProgress
    {
        public CampaignLevelProgress()
        {
        }

        public CampaignLevelData MergeWith(CampaignLevelData lastRun, CampaignLevelData savedProgress)
        {
            // The run object itself is changed and returned, and a null saved record leaves it as
            // it is.
            var result = lastRun;

            if (savedProgress == null)
            {
                return result;
            }

            if (savedProgress.LevelId != lastRun.LevelId)
            {
                Debug.LogError("Merging data of different levels is not supported.");
                throw new Exception("Merging data of different levels is not supported.");
            }

            // The lower non-null time wins: saved 40 against run 55 gives 40, and a run with no
            // time takes the saved one.
            if (savedProgress.BestClearingTimeInSeconds != null && (result.BestClearingTimeInSeconds == null || savedProgress.BestClearingTimeInSeconds < result.BestClearingTimeInSeconds))
            {
                result.BestClearingTimeInSeconds = savedProgress.BestClearingTimeInSeconds;
            }

            // Attempts, stops picked and the cleared flag never fall below their saved values.
            if (savedProgress.Attempts > result.Attempts)
            {
                result.Attempts = savedProgress.Attempts;
            }

            // A null run date takes the saved date, which may also be null; otherwise the earlier
            // date is kept.
            if (result.FirstClearedDate == null || savedProgress.FirstClearedDate < result.FirstClearedDate)
            {
                result.FirstClearedDate = savedProgress.FirstClearedDate;
            }

            if (savedProgress.IsCleared && !lastRun.IsCleared)
            {
                result.IsCleared = true;
            }

            if (savedProgress.MaxStopsPicked > lastRun.MaxStopsPicked)
            {
                result.MaxStopsPicked = savedProgress.MaxStopsPicked;
            }

            return result;
        }
    }
}

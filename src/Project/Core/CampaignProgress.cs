/*
 * Saves and loads the campaign record as one binary file in a CampaignData folder under the
 * persistent data path. Save first reads the existing file, merges it into the incoming record
 * level by level through CampaignLevelProgress, writes the result over the file and returns it.
 * GetLevelData is the shared lookup by level id, and IsLevelUnlocked uses it to check that the
 * preceding level is cleared.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

namespace Project.Core
{
    /// <summary>
    ///     Handles campaign data saving & loading
    /// </summary>
    public class CampaignProgress
    {
        private static CampaignProgress _progress = new CampaignProgress();

        private const string folderName = "CampaignData";
        private const string campaignName = "MoveBakCampaign";
        private const string fileExtension = ".dat";

        public CampaignProgress()
        {
        }

        public static CampaignProgress Instance
        {
            get { return _progress; }
        }

        public CampaignData Save(CampaignData campaignData)
        {
            // Loading before writing lets best-of values, such as best time and highest level,
            // survive a save of an older in-memory record.
            var mergedProgress = MergeWith(campaignData, Load());

            var campaignFolderPath = Path.Combine(Application.persistentDataPath, folderName);

            if (!Directory.Exists(campaignFolderPath))
            {
                Directory.CreateDirectory(campaignFolderPath);
            }

            var fullPath = Path.Combine(campaignFolderPath, campaignName + fileExtension);

            var bf = new BinaryFormatter();

            using (var file = File.Open(fullPath, FileMode.Create))
            {
                bf.Serialize(file, mergedProgress);
            }

            return mergedProgress;
        }

        public CampaignData Load()
        {
            var filePaths = GetFilePaths();

            if (filePaths.Length > 0)
            {
                var bf = new BinaryFormatter();

                // Only the first .dat path returned is read, and with no file the method returns
                // null.
                using (var file = File.Open(filePaths[0], FileMode.Open))
                {
                    return (CampaignData) bf.Deserialize(file);
                }
            }
            return null;
        }

        private static string[] GetFilePaths()
        {
            var campaignFolderPath = Path.Combine(Application.persistentDataPath, folderName);

            if (!Directory.Exists(campaignFolderPath))
            {
                Directory.CreateDirectory(campaignFolderPath);
            }

            return Directory.GetFiles(campaignFolderPath, "*.dat");
        }

        private CampaignData MergeWith(CampaignData newData, CampaignData savedData)
        {
            var result = newData;

            if (savedData == null)
            {
                return result;
            }

            var progressHandler = new CampaignLevelProgress();

            // Only levels present in newData end up in the result; levels stored on disk but
            // missing from newData are not copied over.
            for (var i = 0; i < newData.Levels.Count; i++)
            {
                int index;

                var savedLevel = GetLevelData(savedData, newData.Levels[i].LevelId, out index);

                result.Levels[i] = progressHandler.MergeWith(newData.Levels[i], savedLevel);
            }
            if (savedData.HighestLevelCleared > newData.HighestLevelCleared)
            {
                result.HighestLevelCleared = savedData.HighestLevelCleared;
            }

            if (savedData.TotalPlayTime > newData.TotalPlayTime)
            {
                result.TotalPlayTime = savedData.TotalPlayTime;
            }

            return result;
        }

        public CampaignLevelData GetLevelData(CampaignData campaignData, int levelId, out int index)
        {
            // An index of -1 with a null result means not found, and the first entry with a
            // matching id wins.
            index = -1;

            if (campaignData == null || campaignData.Levels == null)
            {
                return null;
            }

            for (var i = 0; i < campaignData.Levels.Count; i++)
            {
                if (campaignData.Levels[i].LevelId == levelId)
                {
                    index = i;
                    return campaignData.Levels[i];
                }
            }
            return null;
        }

        public bool IsLevelUnlocked(CampaignData campaignData, int levelId)
        {
            // 1001 is world 1, level 1, which is always open.
            if (levelId == 1001)
            {
                return true;
            }
            // 1005 checks 1004, and any id under 1002 checks 1001.
            var previousLevelId = levelId - 1 >= 1001 ? levelId - 1 : 1001;

            // The first level of a later world follows the last level of the world before it.
            if (levelId % 1000 == 1)
            {
                // For 3001 the previous world is 2, and if world 2 has four level scenes the level
                // checked is 2004.
                var previousWorld = levelId / 1000 - 1;
                previousLevelId = CampaignManager.GetLevelId(previousWorld, CampaignManager.Instance.GetLevelsInWorld(previousWorld).Count);
            }

            int index;

            var previousLevelData = GetLevelData(campaignData, previousLevelId, out index);

            // A level is unlocked only when the preceding level has a stored record marked
            // cleared.
            if (previousLevelData == null || previousLevelData.IsCleared == false)
            {
                return false;
            }
            return true;
        }
    }
}

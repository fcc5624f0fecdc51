/*
 * Holds the campaign save record in memory, hands out per-level progress from it and pushes every
 * change through CampaignProgress, which merges with the file and returns the record that becomes
 * the held one. A level id encodes world and level number as world*1000 plus the number, and a
 * world's size is counted from scene names in the build settings. LoadProgress should run before
 * reads; when no file exists it creates one.
 */
using System.Collections.Generic;
using System.IO;
using Project.Constants;
using UnityEngine.SceneManagement;

namespace Project.Core
{
    /// <summary>
    ///     Manager that handles campaign progress
    /// </summary>
    public class CampaignManager
    {
        private static CampaignManager _instance = new CampaignManager();

        private CampaignData _campaignData;

        private CampaignManager()
        {
            _campaignData = new CampaignData();
        }

        public static CampaignManager Instance
        {
            get { return _instance; }
        }

        public CampaignData CampaignData
        {
            get { return _campaignData; }
        }

        public bool HasNextLevelInWorld(CampaignLevelData currentLevel)
        {
            return true;
        }

        public bool IsLevelUnlocked(int levelId)
        {
            return CampaignProgress.Instance.IsLevelUnlocked(_campaignData, levelId);
        }

        public static int GetLevelId(int lvlWorld, int lvlNumber)
        {
            // World 2, level 5 gives 2005, and GetLevelNumber reverses it (2005 minus 2000 is 5);
            // level numbers must stay below 1000 for ids to be unique.
            return (lvlWorld*1000) + lvlNumber;
        }

        public static int GetLevelNumber(int lvlWorld, int lvlId)
        {
            return lvlId - (lvlWorld*1000);
        }

        public List<string> GetLevelsInWorld(int lvlWorldNumber)
        {
            var sceneCount = SceneManager.sceneCountInBuildSettings;

            var lvlsInWorld = new List<string>();

            for (var i = 0; i < sceneCount; i++)
            {
                var sceneName = Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i));

                // The trailing dash keeps world 1 from also matching scenes of world 10 and above.
                if (sceneName.StartsWith("10 - Campaign " + lvlWorldNumber + "-"))
                {
                    lvlsInWorld.Add(sceneName);
                }
            }
            return lvlsInWorld;
        }

        public void LoadProgress()
        {
            _campaignData = CampaignProgress.Instance.Load();

            if (_campaignData == null)
            {
                // With no file, saving an empty level record (id 0) into a new CampaignData writes
                // the file, so the second load returns it.
                SaveProgress(new CampaignLevelData());

                _campaignData = CampaignProgress.Instance.Load();
            }
        }

        public CampaignLevelData GetCurrentLevelProgress(int levelId)
        {
            int index;

            var levelData = CampaignProgress.Instance.GetLevelData(_campaignData, levelId, out index);

            if (levelData == null)
            {
                // A missing level gets a fresh record with id 0, not the requested id; a found
                // record is the stored list element itself.
                levelData = new CampaignLevelData();
            }

            return levelData;
        }

        public void SaveProgress(CampaignLevelData levelData)
        {
            if (_campaignData == null)
            {
                _campaignData = new CampaignData();
            }

            _campaignData.LastLevelPlayed = levelData.LevelId;

            // Keeps the largest level id ever saved, whether or not that level was cleared.
            if (_campaignData.HighestLevelCleared < levelData.LevelId)
            {
                _campaignData.HighestLevelCleared = levelData.LevelId;
            }

            _campaignData.LastPlayed = System.DateTime.UtcNow;

            int index;

            var savedLevelData = CampaignProgress.Instance.GetLevelData(_campaignData, levelData.LevelId, out index);

            if (savedLevelData != null && index != -1)
            {
                _campaignData.Levels[index] = levelData;
            }
            else
            {
                if (_campaignData.Levels == null)
                {
                    _campaignData.Levels = new List<CampaignLevelData>();
                }

                _campaignData.Levels.Add(levelData);
            }

            // Save merges with the disk copy and returns the merged record, which replaces the
            // held one so memory matches the file.
            _campaignData = CampaignProgress.Instance.Save(_campaignData);
        }
    }
}

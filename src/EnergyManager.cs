/*
 * Keeps the player's energy in one in-memory EnergyData and writes it to a binary file under the
 * persistent data path after every change. Load must run before other calls rely on stored values;
 * on first run it writes a starting record and then reads it back. Adding, consuming and timed
 * refills all change the shared record and then go through Save, which merges it with the
 * in-memory copy, clamps a negative amount to zero and replaces the held record with the result.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Project.Constants;
using UnityEngine;

/// <summary>
///     Manager that handles the player's energy
/// </summary>
public class EnergyManager
{
    /// <summary>
    /// Built when the type initializes; the private constructor makes this the only instance.
    /// </summary>
    private static EnergyManager _instance = new EnergyManager();

    private EnergyData _energyData;

    private const string folderName = "EnergyData";
    private const string campaignName = "MoveBakCampaign";
    private const string fileExtension = ".dat";

    private EnergyManager()
    {
        _energyData = new EnergyData();
    }

    public static EnergyManager Instance
    {
        get { return _instance; }
    }

    public EnergyData EnergyData
    {
        get { return _energyData; }
    }

    public void ForceAdd(int amount)
    {
        _energyData.Amount += amount;
        Save(_energyData);
    }

    public void UnlockInfiniteEnergy()
    {
        _energyData.IsInfinite = true;
        Save(_energyData);
    }

    public void Consume(int amount)
    {
        _energyData.Amount -= amount;
        Save(_energyData);
    }

    public void RewardAccumulatedEnergy()
    {
        // Refills stop at MaxEnergy, so a player at or above it gets nothing and LastRewarded
        // stays unchanged.
        if (_energyData.Amount >= GameConstants.MaxEnergy)
        {
            return;
        }

        var timeDifference = DateTime.UtcNow - _energyData.LastRewarded;

        if (timeDifference > TimeSpan.FromMinutes(GameConstants.MinutesBetweenEnergyRewarded))
        {
            // Counts whole refill periods: with 20-minute periods, 65 minutes give 3, and
            // LastRewarded then resets to now, so the leftover 5 minutes are not counted.
            var eligibleRewards = (int) timeDifference.TotalMinutes / GameConstants.MinutesBetweenEnergyRewarded;

            _energyData.Amount += eligibleRewards;

            if (_energyData.Amount >= GameConstants.MaxEnergy)
            {
                _energyData.Amount = GameConstants.MaxEnergy;
            }

            _energyData.LastRewarded = DateTime.UtcNow;

            Save(_energyData);
        }
    }

    private void Save(EnergyData energyData)
    {
        // The public mutators pass the held record, so both arguments are then the same object and
        // the merge only clamps a negative amount to zero.
        var result = MergeWith(energyData, _energyData);

        var energyDataFolderPath = Path.Combine(Application.persistentDataPath, folderName);

        if (!Directory.Exists(energyDataFolderPath))
        {
            Directory.CreateDirectory(energyDataFolderPath);
        }

        var fullPath = Path.Combine(energyDataFolderPath, campaignName + fileExtension);

        var bf = new BinaryFormatter();

        using (var file = File.Open(fullPath, FileMode.Create))
        {
            bf.Serialize(file, result);
        }

        _energyData = result;
    }

    public void Load()
    {
        var filePaths = GetFilePaths();

        if (filePaths.Length > 0)
        {
            var bf = new BinaryFormatter();

            using (var file = File.Open(filePaths[0], FileMode.Open))
            {
                _energyData = (EnergyData) bf.Deserialize(file);
            }
        }
        else
        {
            // With no save file yet, write a starting record holding the start bonus, merged with
            // the in-memory default, then load again so the file's contents become the held
            // record.
            Save(new EnergyData
            {
                WasStartBonusAwarded = true,
                Amount = GameConstants.StartEnergyBonus,
                IsInfinite = false,
                LastRewarded = DateTime.UtcNow
            });

            Load();
        }
    }

    private static string[] GetFilePaths()
    {
        var energyDataFolderPath = Path.Combine(Application.persistentDataPath, folderName);

        if (!Directory.Exists(energyDataFolderPath))
        {
            Directory.CreateDirectory(energyDataFolderPath);
        }

        return Directory.GetFiles(energyDataFolderPath, "*.dat");
    }

    private EnergyData MergeWith(EnergyData newData, EnergyData savedData)
    {
        // The merge writes into newData itself: the larger amount, the later LastRewarded and any
        // flag that is true on the saved record win.
        var result = newData;

        if (savedData == null)
        {
            return result;
        }

        if (newData.Amount < 0)
        {
            newData.Amount = 0;
        }

        if (savedData.Amount > newData.Amount)
        {
            result.Amount = savedData.Amount;
        }

        if (result.Amount < 0)
        {
            result.Amount = 0;
        }


        if (savedData.LastRewarded > newData.LastRewarded)
        {
            result.LastRewarded = savedData.LastRewarded;
        }

        if (savedData.IsInfinite)
        {
            result.IsInfinite = true;
        }

        if (savedData.WasStartBonusAwarded)
        {
            result.WasStartBonusAwarded = true;
        }

        return result;
    }
}

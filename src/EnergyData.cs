/*
 * Serializable energy state that EnergyManager holds in memory and writes with the binary
 * formatter.
 */
using System;
using Project.Constants;

[Serializable]
public class EnergyData
{
    public EnergyData()
    {
    }
    
    public DateTime LastRewarded { get; set; }

    public int Amount { get; set; }

    public bool IsInfinite { get; set; }

    public bool WasStartBonusAwarded { get; set; }
}

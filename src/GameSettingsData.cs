/*
 * Serializable sound, music and tutorial flags; each one is false on a new instance.
 */
using System;

/// <summary>
///     Game settings data
/// </summary>
[Serializable]
public class GameSettingsData
{
    public GameSettingsData()
    {
    }

    public bool IsSoundEnabled { get; set; }

    public bool IsMusicEnabled { get; set; }

    public bool WasTutorialCompleted { get; set; }
}

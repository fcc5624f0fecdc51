/// <summary>
/// Static holders shared across scenes for the player id and the current and last-played level
/// identifiers.
/// </summary>
public static class GlobalVariables
{
    public static string PlayerId { get; set; }
    public static int CurrentLevelId { get; set; }
    public static int CurrentWorldNumber { get; set; }
    public static int CurrentLevelNumber { get; set; }
    public static int LastLevelIdPlayed { get; set; }
}

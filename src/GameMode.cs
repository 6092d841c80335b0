/// <summary>
/// Play modes; the values index RecordData.ModeLevels/ModeExps and key suffixes, so the order is fixed.
/// </summary>
public enum GameMode
{
    EndlessMode = 0,
    TimeMode,
    MultiMode,
    CountMode,
    BounceMode
}

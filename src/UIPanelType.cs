/// <summary>
/// Panel types; each name is parsed from the UIPanelType JSON resource.
/// </summary>
public enum UIPanelType
{
    GameStart,
    Game,
    GameOver,
    Pause,
    Setting,
    ModeSelect,
    EnergyUp,
    Store,
    Buy,
    StarNotEnough,
    PPT,
    Comment,
    Continue
}

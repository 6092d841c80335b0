/// <summary>
/// Stored under RecordData.CurTutorial: 1 for the bounce tutorial, 0 otherwise.
/// </summary>
public enum TutorialType
{
    Normal = 0,
    Bounce = 1
}

/// <summary>
/// Base of the interface-string holders. The constructor runs Localize after the derived field
/// defaults are set, so a holder made with new already carries the device language's strings.
/// </summary>
public abstract class LocalizedText
{
    protected LocalizedText()
    {
        Localize();
    }

    public abstract void Localize();
}

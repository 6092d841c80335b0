/// <summary>
/// Plain base class whose Initialize, OnDestroy and Update are empty virtual hooks for subclasses
/// to override.
/// </summary>
public class BaseBehaviour
{
    public BaseBehaviour()
    {
    }

    public virtual void Initialize()
    {
    }

    public virtual void OnDestroy()
    {
    }

    public virtual void Update()
    {
    }
}

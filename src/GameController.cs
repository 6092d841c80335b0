/// <summary>
/// The BaseBehaviour that GameFacade initializes with the managers and releases on destroy.
/// </summary>
public class GameController : BaseBehaviour
{
    private static GameController instance;

    public static GameController Instance
    {
        get
        {
            if (null == instance)
            {
                instance = new GameController();
            }
            return instance;
        }
    }
}

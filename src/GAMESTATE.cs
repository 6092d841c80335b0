/// <summary>
/// Round state held by GameManager; GamePlay sets START whenever it throws a ball.
/// </summary>
public enum GAMESTATE
{
    START,
    OVER
}

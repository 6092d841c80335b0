/*
 * A receiver of the pointer that InputController hands to every InputHandler on its GameObject:
 * OnStartTouch on press, OnHolding each frame while held, OnEndTouch on release, all in screen
 * pixels. The gameplays on the Game panel are the handlers.
 */
using UnityEngine;

public abstract class InputHandler : MonoBehaviour
{
    public virtual void OnStartTouch(Vector2 pos) { }

    public virtual void OnHolding(Vector2 pos) { }

    public virtual void OnEndTouch(Vector2 pos) { }
}

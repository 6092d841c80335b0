/*
 * Forwards a single pointer to every `InputHandler` on this GameObject each frame. It uses the
 * first touch when there is one and otherwise the left mouse button, mapping both onto
 * `OnStartTouch`, `OnHolding` and `OnEndTouch`.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(InputHandler))]
public class InputController : MonoBehaviour
{
    /// <summary>
    /// The mouse has no hold phase, so this flag records the time between button down and button up
    /// so that `OnHolding` can be sent.
    /// </summary>
    private bool holdingButton = false;

    private List<InputHandler> inputComponents;

    private void Start()
    {
        // Collected once, so handlers added after `Start` are never called.
        this.inputComponents = GetComponents<InputHandler>().ToList();
    }

    // Update is called once per frame
    private void Update()
    {
        if (inputComponents == null || inputComponents.Count == 0)
            return;

        // Only the first touch is read. Mouse input is checked only when there are no touches at
        // all.
        if (Input.touches.Length > 0)
        {
            var touch = Input.touches[0];

            if (touch.phase == TouchPhase.Began)
                foreach (var component in this.inputComponents)
                    component.OnStartTouch(touch.position);

            else if (touch.phase == TouchPhase.Canceled || touch.phase == TouchPhase.Ended)
                foreach (var component in this.inputComponents)
                    component.OnEndTouch(touch.position);

            else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
                foreach (var component in this.inputComponents)
                    component.OnHolding(touch.position);
        }
        else
        {
            if (Input.GetMouseButtonDown(0))
            {
                foreach (var component in this.inputComponents)
                    component.OnStartTouch(Input.mousePosition);

                holdingButton = true;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                foreach (var component in this.inputComponents)
                    component.OnEndTouch(Input.mousePosition);

                holdingButton = false;
            }
            else if (holdingButton == true)
            {
                foreach (var component in this.inputComponents)
                    component.OnHolding(Input.mousePosition);
            }
        }
    }
}

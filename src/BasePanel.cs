/*
 * Base for panels driven by PanelManager: subclasses set panelType and override the empty OnEnter,
 * OnPause, OnResume and OnExit hooks.
 */
using UnityEngine;

public class BasePanel : MonoBehaviour {
    protected UIPanelType panelType;

    public UIPanelType GetPanelType() {
        return panelType;
    }

    public virtual void OnEnter() {

    }

    public virtual void OnPause(bool nextHide = true) {

    }

    public virtual void OnResume(bool lastHide = false) {

    }

    public virtual void OnExit() {
    }
}

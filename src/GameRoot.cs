/*
 * At startup opens the GameStart panel through PanelManager, animated.
 */
using UnityEngine;

public class GameRoot : MonoBehaviour {
    // Use this for initialization
    void Start () {
        PanelManager.Instance.EnterPanel(UIPanelType.GameStart,true);
    }
}

/*
 * Shows purchase messages in a popup text owned by this CommonUI screen.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
public class BuyUICallback : CommonUI
{
    public Text popUp;

    public static BuyUICallback instance { get; private set;}
    // Use this for initialization
    void Start () {
        // Set in Start rather than Awake, so instance stays null until this object's first frame.
        instance = this;
	}

    public void PopTip(string tip)
    {
        if(popUp != null)
        {
            popUp.text = tip;
            // Shows the popup by activating the text's parent; a missing popUp makes PopTip do
            // nothing.
            popUp.transform.parent.gameObject.SetActive(true);
        }
    }
}
}

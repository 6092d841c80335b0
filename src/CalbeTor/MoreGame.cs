/*
 * Component whose MoreGameLink plays the button click sound and then opens the more-games page in
 * the browser.
 */
using UnityEngine;

namespace CalbeTor
{
    public class MoreGame : MonoBehaviour
    {
        public static MoreGame instance
        {
            get;
            private set;
        }

        void Awake()
        {
            instance = this;
        }

        public void MoreGameLink()
        {
            Configuration.instance.PlayButtonClicked();
            Application.OpenURL("http://moregames.example");
        }
    }
}

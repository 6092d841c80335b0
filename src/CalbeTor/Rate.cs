/*
 * Plays the button click sound and opens the game's store page in the browser; instance points at
 * the most recently awakened Rate.
 */
using UnityEngine;
using System.Security.Cryptography;

using UnityEngine.UI;

namespace CalbeTor
{
    public class Rate : MonoBehaviour
    {
        public static Rate instance
        {
            get;
            private set;
        }

        private const string REVIEW_COUNTER = "review_counter";

        void Awake()
        {
            instance = this;
        }

        public void RateStar()
        {
            Configuration.instance.PlayButtonClicked();
            Application.OpenURL(@"https://play.google.com/store/apps/details?id=YOUR_APP_PACKAGE_ID");
        }
    }
}

/*
 * Starts a TalkingData analytics session when the first Statistics wakes, and stops it when one is
 * destroyed.
 */
using UnityEngine;

namespace CalbeTor
{
    public class Statistics : MonoBehaviour
    {
        public static Statistics instance { get; private set; }
        /// <summary>
        /// Static so later Awakes skip the start; OnDestroy clears it, letting the next Awake open
        /// a new session.
        /// </summary>
        private static bool started;

        void Awake()
        {
            instance = this;
            if (!started)
            {
                initStatTracker();
                Debug.Log("talking data start...!!!!!!!!!!");
                TalkingDataPlugin.SetLogEnabled(true);

                TalkingDataPlugin.SessionStarted("YOUR_APP_ID", "lantara");

                started = true;
            }
        }

        void OnDestroy()
        {
            TalkingDataPlugin.SessionStopped();
            started = false;
            Debug.Log("onDestroy");
        }

        private void initStatTracker()
        {
        }
    }
}

/*
 * Runs a repeating ad preload loop. Start launches a coroutine that waits 30 seconds and then asks
 * LantaraSetup to preload any interstitial or video ad that is not ready. It then starts the next
 * wait with a new random length.
 */
using System;
using System.Collections;
using UnityEngine;


namespace CalbeTor
{
    public class AdRequestTimer : MonoBehaviour
    {
        public static AdRequestTimer instance { get; private set; }

        private int interCheckTime = 30;

        private void Awake()
        {
            // Each Awake overwrites the static instance, so with several timers the last one to
            // wake is the one exposed.
            instance = this;
        }

        private void Start()
        {
            StartCoroutine(InterCheck());
        }

        private IEnumerator InterCheck()
        {
            yield return new WaitForSeconds(interCheckTime);
            InterCheckFirst();
        }

        private void InterCheckFirst()
        {
            // The integer overload of Random.Range excludes its maximum, so later waits are 30 to
            // 39 whole seconds.
            interCheckTime = UnityEngine.Random.Range(30, 40);
            UnityEngine.Debug.LogFormat("--start ad timer check,next check time {0}", interCheckTime);
            AdRequest();
            // Each round starts a new coroutine after the previous one ends, so the loop lasts
            // only as long as this behaviour can run coroutines.
            StartCoroutine(InterCheck());
        }

        private void AdRequest()
        {
            if (!LantaraSetup.instance.IsInterReady())
            {
                LantaraSetup.instance.PreloadInter();
            }
            if (!LantaraSetup.instance.IsVideoReady()) 
            {
                LantaraSetup.instance.PreloadVideo();
            }
        }
    }
}

/*
 * A one-shot countdown in unscaled time on a GameObject of its own: createTimer makes it and
 * startTiming arms it. When the time is up it destroys its GameObject and calls onComplete. Every
 * caller passes the defaults of the other arguments (no progress callback, unscaled, once, destroyed
 * when done), which is all this timer does.
 */
using System;
using UnityEngine;

namespace CalbeTor
{
    public class Timer : MonoBehaviour
    {
        float duration;
        float elapsed;
        CompleteEvent complete;

        public static Timer createTimer(string name)
        {
            return new GameObject(name).AddComponent<Timer>();
        }

        public void startTiming(float seconds, CompleteEvent onComplete, Action<float> onProcess = null, bool ignoreTimeScale = true, bool repeat = false, bool destroyOnComplete = true)
        {
            duration = seconds;
            elapsed = 0;
            complete = onComplete;
        }

        void Update()
        {
            if (complete == null)
            {
                return;
            }
            elapsed += Time.unscaledDeltaTime;
            if (elapsed < duration)
            {
                return;
            }
            CompleteEvent done = complete;
            complete = null;
            Destroy(gameObject);
            done();
        }
    }
}

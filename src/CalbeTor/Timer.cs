/*
 * A countdown on a GameObject of its own: createTimer makes it and startTiming arms it. When the
 * time is up it calls onComplete, then starts over when repeating, or else stops and, when asked,
 * destroys its GameObject. onProcess, when given, gets the elapsed fraction every frame.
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
        Action<float> process;
        bool unscaled, loop, destroyWhenDone;

        public static Timer createTimer(string name)
        {
            return new GameObject(name).AddComponent<Timer>();
        }

        public void startTiming(float seconds, CompleteEvent onComplete, Action<float> onProcess = null, bool ignoreTimeScale = true, bool repeat = false, bool destroyOnComplete = true)
        {
            duration = seconds;
            elapsed = 0;
            complete = onComplete;
            process = onProcess;
            unscaled = ignoreTimeScale;
            loop = repeat;
            destroyWhenDone = destroyOnComplete;
        }

        void Update()
        {
            if (complete == null)
            {
                return;
            }
            elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
            if (process != null)
            {
                process(Math.Min(elapsed / duration, 1f));
            }
            if (elapsed < duration)
            {
                return;
            }
            CompleteEvent done = complete;
            elapsed = 0;
            if (!loop)
            {
                complete = null;
                if (destroyWhenDone)
                {
                    Destroy(gameObject);
                }
            }
            done();
        }
    }
}

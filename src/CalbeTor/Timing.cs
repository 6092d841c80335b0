/*
 * A manually driven timer: the owner calls UpdateTiming or TickTiming each frame. While running it
 * accumulates time, raises SaveTiming on every step and raises TimingHandler when done. Begin,
 * Continue and Restart set it running, and Stop, Pause and Reset halt it. Reset and Restart also
 * zero the elapsed time.
 */
using UnityEngine;

namespace CalbeTor
{
    public class Timing
    {
        public delegate void SetTiming();

        public delegate void TimingListener();
        private float _currTime;

        private float _endTime;

        private float _timePeriod;


        private bool _startTiming;


        public Timing()
        {

        }


        /// <summary>
        /// The parameterless constructor leaves the end time at 0, so UpdateTiming finishes on its
        /// first running step unless ResetEndTime is called.
        /// </summary>
        public Timing(float second)
        {
            _currTime = 0;
            _endTime = second;
        }

        public float CurrTime
        {
            get
            {
                return _currTime;
            }
            set
            {
                _currTime = value;

            }
        }

        public event TimingListener TimingHandler;
        public event SetTiming SaveTiming;

        public void BeginTiming()
        {
            _startTiming = true;
        }

        public void StopTiming()
        {
            _startTiming = false;
        }


        public void ResetTiming()
        {
            _startTiming = false;
            _currTime = 0;
        }


        public void PauseTiming()
        {
            _startTiming = false;
        }

        public bool IfTimingPause()
        {
            if (_startTiming)
            {
                return false;
            }

            return true;

        }


        public void ContinueTiming()
        {
            _startTiming = true;
        }

        public void RestartTiming()
        {
            _startTiming = true;
            _currTime = 0;
        }

        public void ResetEndTime(float newEndTime)
        {
            _endTime = newEndTime;
        }

        public void UpdateTiming(float deltaTime)
        {
            if (_startTiming)
            {
                _currTime += deltaTime;


                if (SaveTiming != null)
                {
                    SaveTiming();
                }

                // Elapsed time is clamped to the end, but the timer keeps running, so every later
                // running step raises both events again. For example, with an end of 3 the time
                // reaches 3, and each following update refires TimingHandler until StopTiming.
                if (CurrTime >= _endTime)
                {
                    _currTime = _endTime;
                    if (SaveTiming != null)
                    {
                        SaveTiming();
                    }

                    if (TimingHandler != null)
                    {
                        TimingHandler();
                    }
                }
            }
        }

        public void TickTiming(float deltaTime)
        {
            if (_startTiming)
            {
                // Ignores deltaTime and steps by one frame at the target rate, so 60 fps adds
                // about 0.0167. This needs a positive targetFrameRate, has no end check and raises
                // TimingHandler on every running tick.
                _currTime += (1.0f / Application.targetFrameRate);


                if (SaveTiming != null)
                {
                    SaveTiming();
                }

                if (TimingHandler != null)
                {
                    TimingHandler();
                }
            }
        }
    }
}

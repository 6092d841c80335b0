/*
 * Base behaviour that keeps a protected paused flag, set by OnPauseGame and cleared by
 * OnResumeGame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CalbeTor
{
    public class PauseBehaviour : MonoBehaviour
    {
        protected bool paused;

        void OnPauseGame()
        {
            paused = true;
        }

        void OnResumeGame()
        {
            paused = false;
        }
    }
}

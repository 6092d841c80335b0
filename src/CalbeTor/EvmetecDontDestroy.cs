/*
 * Keeps one instance alive across scene loads and forwards ad preloading requests to AdsManager
 * and VideoAD.
 */
using UnityEngine;

namespace CalbeTor
{
    public class EvmetecDontDestroy : MonoBehaviour
    {
        private static EvmetecDontDestroy instance = null;

        public static EvmetecDontDestroy Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// A later copy destroys its whole GameObject, so Instance keeps pointing at the first one
        /// kept alive.
        /// </summary>
        void Awake()
        {
            if (instance != null && instance != this)
            {
                Destroy(gameObject);
                return;
            }

            instance = this;
            DontDestroyOnLoad(gameObject);
        }

        public void PreLoadInter()
        {
            AdsManager.instance.PreLoadInter();
        }

        public void PreLoadVideo()
        {
            VideoAD.instance.PreLoadVideo();
        }
    }
}

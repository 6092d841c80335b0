/*
 * Pays out a rewarded-video bonus. At Start it registers RewardStart as VideoAD's reward callback;
 * when that fires, it adds rewardNum to the saved FlashNum count and spawns that many reward
 * objects aimed at rewardTarget. One second later the video button is hidden, and an optional
 * particle object shows for half a second.
 */
using UnityEngine;

namespace CalbeTor
{
    /// <summary>
    /// 猜测观看视频奖励
    /// </summary>
    public abstract class RewardCallback : MonoBehaviour
    {
        /// <summary>
        /// 回调开始
        /// </summary>
        public virtual void RewardBegin()
        {
        }

        /// <summary>
        /// 回调结束
        /// </summary>
        public virtual void RewardEnd()
        {
        }
    }

    public class VideoReward : MonoBehaviour
    {
        public Transform rewardSpawnLocation;
        public GameObject rewardPrefabs;
        public Transform rewardTarget;
        public GameObject videoButton;
        public GameObject rewardParticle;
        public RewardCallback rewardCallback;
        public int rewardNum = 0;

        GameObject[] rewardObjects;

        void Awake()
        {
            //初始化GameObject数组
            rewardObjects = new GameObject[rewardNum];
        }


        /// <summary>
        /// Needs VideoAD.instance to exist already, and because VideoAD's callback slot is static,
        /// the last VideoReward to start owns it. rewardNum is then forced to 30, replacing the
        /// inspector value used to size the array in Awake.
        /// </summary>
        void Start()
        {
            VideoAD.instance.SetRewardCallback(RewardStart);
            rewardNum = 30;
            rewardObjects = new GameObject[rewardNum];
        }

        private void RewardStart()
        {
            //存储数量
            int flashOwned = PlayerPrefs.GetInt("FlashNum") + rewardNum;
            PlayerPrefs.SetInt("FlashNum", flashOwned);

            for (int i = 0; i < rewardNum; i++)
            {
                //生成
                if (rewardSpawnLocation != null)
                {
                    rewardObjects[i] = Instantiate(rewardPrefabs, rewardSpawnLocation);
                    Vector3 worldPos = rewardObjects[i].transform.position;
                    rewardObjects[i].transform.position = new Vector3(worldPos.x, worldPos.y, 0);

                    rewardObjects[i].transform.localPosition = new Vector3(0, 0, 0);

                    //获取生成物体的位置
                    Vector3 ItemTarget = rewardTarget.position;
                    // Each spawned prefab must carry a RewardProgress component, and rewardTarget
                    // must be set whenever rewardSpawnLocation is.
                    rewardObjects[i].GetComponent<RewardProgress>().targetPosition = new Vector3(ItemTarget.x, ItemTarget.y, 0);
                }
            }

            // Zeroed after paying, so a later callback on this component adds nothing to FlashNum
            // and spawns nothing. For example, the first reward adds 30 and the second adds 0.
            rewardNum = 0;

            Timer rewardFinished = Timer.createTimer("RewardFinisheddTimer");
            rewardFinished.startTiming(1, RewardFinished, null, true, false, true);
        }

        void RewardFinished()
        {
            videoButton.SetActive(false);
            if (rewardParticle != null)
            {
                rewardParticle.SetActive(true);
            }
            Timer rewardParticleTimer = Timer.createTimer("rewardParticleTimer");
            rewardParticleTimer.startTiming(0.5f, RewardParticleReset, null, true, false, true);
        }

        void RewardParticleReset()
        {
            if (rewardParticle != null)
            {
                rewardParticle.SetActive(false);
            }
        }



    }
}

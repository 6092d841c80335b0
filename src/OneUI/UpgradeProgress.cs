/*
 * Drives an Image fill bar and its percentage text to animate one mode's upgrade progress. Start
 * loads the requirement and the current score from GameModeProgress. StartUpgrade splits a gain
 * into the part that fills the current level and the excess. DOTween then animates the fill, and
 * FinishUpgradeStep handles the level change and animates the excess. The bar never writes
 * progress; it reads the new level and requirement back once it fills, so stored progress must
 * already include the gain.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
namespace OneUI
{
    public class UpgradeProgress : MonoBehaviour
    {
        public Image progressImage;
        public int nextLevelRequireScore;
        public int currentScore;
        public Text percent;
        public Text level;
        public GameMode mode;
        /// <summary>
        /// When true, the bar animates at once and ends with the callback; when false, it waits one
        /// second, updates the level text and animates the excess.
        /// </summary>
        public bool UpgradeImmediately = false;
        /// <summary>
        /// The part of the gain that fits in the current level.
        /// </summary>
        int addictionValue;
        /// <summary>
        /// The part of the gain that spills into the next level.
        /// </summary>
        int exceedValue;
        CallBackDelegate callBack;
        /// <summary>
        /// Maps the fill fraction to score units: with a requirement of 1000, a fill of 0.35 reads
        /// as 350, truncated to an int.
        /// </summary>
        public int Value
        {
            get
            {
                if (progressImage != null)
                {
                    return (int)((progressImage.fillAmount) * nextLevelRequireScore);
                }
                return 0;
            }
            set
            {
                if (progressImage != null)
                {
                    // Depends on nextLevelRequireScore being nonzero.
                    progressImage.fillAmount = value / (nextLevelRequireScore * 1.0f);
                }
            }
        }

        void Start()
        {
            if (progressImage == null)
            {
                progressImage = gameObject.GetComponent<Image>();
            }
            // A requirement already set in the inspector skips loading, and the bar keeps whatever
            // fill it has.
            if (nextLevelRequireScore == 0)
            {
                nextLevelRequireScore = GameModeProgress.instance.GetRequiredScore(mode);
                currentScore = GameModeProgress.instance.GetUpgradeScore(mode);
                Value = GameModeProgress.instance.GetUpgradeScore(mode);
            }
            // P1 shows one decimal place; a full bar switches to P0.
            percent.text = progressImage.fillAmount.ToString("P1");
            if (progressImage.fillAmount == 1)
            {
                percent.text = progressImage.fillAmount.ToString("P0");
            }

        }


        void DoAddictionProgress()
        {
            // A zero gain starts no tween, so FinishUpgradeStep and the callback never run.
            if (addictionValue > 0)
            {
                int AfterValue = Value + addictionValue;
                DOTween.To(() => Value, x => SetDisplayedValue(x), AfterValue, 0.5f).onComplete = () =>
                {
                    FinishUpgradeStep();
                };
            }

        }
        IEnumerator UpgradeProgressTimer()
        {
            yield return new WaitForSeconds(1);
            DoAddictionProgress();
        }
        /// <summary>
        /// 升级进度条
        /// </summary>
        public void StartUpgrade(int addValue, CallBackDelegate successCallBack = null)
        {
            callBack = successCallBack;
            // For example, a requirement of 1000, a current score of 800 and a gain of 300 give
            // 200 to fill and 100 of excess.
            int surplus = nextLevelRequireScore - currentScore;
            if (addValue >= surplus)
            {
                addictionValue = surplus;
                exceedValue = addValue - surplus;
            }
            else
            {
                exceedValue = 0;
                addictionValue = addValue;
            }
            currentScore += addictionValue;
            if (UpgradeImmediately)
            {
                DoAddictionProgress();
            }
            else
            {
                // Started by name, so StopCoroutine with the same string can cancel it.
                StartCoroutine("UpgradeProgressTimer");
            }

        }
        public void SetDisplayedValue(int UpgradeScore)
        {
            Value = UpgradeScore;
            percent.text = progressImage.fillAmount.ToString("P1");
        }
        public void FinishUpgradeStep()
        {
            // Resets or fills the bar and calls the callback; the excess is not animated here.
            if (UpgradeImmediately)
            {
                if (GameModeProgress.instance.IsFullyUpgraded(mode))
                {
                    currentScore = GameModeProgress.instance.GetUpgradeScore(mode);
                    Value = currentScore;
                    percent.text = progressImage.fillAmount.ToString("P0");
                }
                else
                {
                    Value = 0;
                    nextLevelRequireScore = GameModeProgress.instance.GetRequiredScore(mode);
                    currentScore = 0;
                    percent.text = progressImage.fillAmount.ToString("P1");
                }
                if (callBack != null)
                {
                    callBack();
                }
            }
            else
            {
                // Acts only when the bar has reached the end of the level.
                if (Value == nextLevelRequireScore)
                {
                    //最大等级
                    if (GameModeProgress.instance.IsFullyUpgraded(mode))
                    {
                        currentScore = GameModeProgress.instance.GetUpgradeScore(mode);
                        Value = currentScore;
                        percent.text = progressImage.fillAmount.ToString("P0");
                    }
                    else
                    {
                        Value = 0;
                        if (level)
                        {
                            level.text = "Lv." + GameModeProgress.instance.GetLevel(mode);
                        }
                        nextLevelRequireScore = GameModeProgress.instance.GetRequiredScore(mode);
                        currentScore = 0;
                    }

                    // Animates the excess from the reset bar once, then calls this method again,
                    // which only resets the bar if the excess filled it.
                    if (exceedValue > 0)
                    {
                        int AfterValue = Value + exceedValue;
                        exceedValue = 0;
                        DOTween.To(() => Value, x => SetDisplayedValue(x), AfterValue, 0.5f).onComplete = () =>
                        {
                            FinishUpgradeStep();
                        };
                    }
                }
            }
           
        }
    }
}

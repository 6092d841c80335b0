/*
 * Fades a Text to transparent over one second each time it is enabled. It uses unscaled time, so
 * the fade also runs while timeScale is zero. Full opacity is restored on disable.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace CalbeTor
{
    public class PoptipAlfa : MonoBehaviour
    {
        public Color OriginalColor;

        // Use this for initialization
        void Awake()
        {
            // Captured once, so every OnEnable starts from the colour the Text had at Awake.
            OriginalColor = GetComponent<Text>().color;
        }

        void OnEnable()
        {
            GetComponent<Text>().color = OriginalColor;
            GetComponent<Text>().transform.GetComponent<Text>().DOColor(new Color(OriginalColor.r, OriginalColor.g, OriginalColor.b, 0.0f), 1.0f).SetUpdate(true).SetEase(Ease.InSine);
        }

        void OnDisable()
        {
            gameObject.GetComponent<Text>().color = new Color(OriginalColor.r, OriginalColor.g, OriginalColor.b, 1.0f);
        }
    }
}

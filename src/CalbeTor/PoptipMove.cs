/*
 * Each time it is enabled, floats the object up 3 world units over two seconds on unscaled time,
 * then puts it back and deactivates it.
 */
using UnityEngine;
using DG.Tweening;

namespace CalbeTor
{
    public class PoptipMove : MonoBehaviour
    {
        private Vector3 backupPos;

        // Use this for initialization
        void OnEnable()
        {
            // Saved so the next enable starts from the same spot.
            backupPos = gameObject.transform.position;

            float movey = gameObject.transform.position.y + 3;

            transform.DOMove(new Vector3(transform.position.x, movey, transform.position.z), 2.0f).SetUpdate(true).SetEase(Ease.InSine).
                onComplete = () => { OnMoveComplete(); };
        }

        void OnMoveComplete()
        {
            gameObject.transform.position = backupPos;
            gameObject.SetActive(false);
        }
    }
}

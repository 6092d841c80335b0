/*
 * Flies a spawned object to targetPosition over a random 0.5 to 0.75 seconds with an InOutQuart
 * ease, then destroys it on arrival; OnEnable first zeroes its z.
 */
using UnityEngine;
using DG.Tweening;

namespace CalbeTor
{
    public class RewardProgress : MonoBehaviour
    {
        public Vector3 targetPosition;

        void OnEnable()
        {
            Vector3 v = transform.position;
            transform.position = new Vector3(v.x, v.y, 0.0f);
        }

        /// <summary>
        /// Start runs once, so the flight happens only once per object.
        /// </summary>
        void Start()
        {
            OnPopComplete();
        }

        public void OnPopComplete()
        {
            Debug.LogFormat("pos {0},target {1}", transform.position, targetPosition);
            transform.DOMove(targetPosition, Random.Range(0.5f, 0.75f)).SetEase(Ease.InOutQuart).onComplete = () => {
                OnMoveComplete();
            };
        }

        public void OnMoveComplete()
        {
            Destroy(gameObject);
        }
    }
}

/*
 * Animates a collected star: it tweens to a random point within range of the world origin, then
 * flies to GameFacade's starPos, plays the star sound on arrival and, after a further delay,
 * counts itself and is destroyed.
 */
using DG.Tweening;
using UnityEngine;

namespace Com.ZenveTro.Basketball
{
    public class StarScript : MonoBehaviour
    {
        [SerializeField] public Ease MoveEase, ArriveEase;
        private bool check;
        public float range = 5f, speed;
        public float MoveDuration = 0.6f;
        private float time;

        // Use this for initialization
        private void Start()
        {
            var r = Random.insideUnitCircle*range;
            this.transform.DOMove(r, MoveDuration).SetEase(MoveEase);
            // The second leg's duration is distance over speed, measured from the star's start
            // position rather than from r; for example, 4 units at speed 8 gives 0.5 s.
            time = Vector2.Distance(transform.localPosition,r)/speed;
            transform.DOMove(GameFacade.Instance.starPos.position, time).SetEase(ArriveEase).SetDelay(MoveDuration).OnComplete(() =>
            {
                Sound();
            });
        }

        // Update is called once per frame
        private void Update()
        {
        }
        

        void Sound()
        {
            VoiceManager.Instance.PlaySound(VoiceManager.Instance.Sound_Star);
            // AddStar is called by name, 0.4 s less than the flight time after arrival.
            Invoke("AddStar", time - 0.4f);
        }
        
        
        /// <summary>
        /// add star to gui
        /// </summary>
        public void AddStar()
        {
            GameManager.Instance.starCount++;
            GameManager.Instance.AddStar(gameObject);
            check = false;
            DestroyImmediate(gameObject);
        }
    }
}

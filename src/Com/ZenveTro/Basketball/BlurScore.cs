/*
 * Floats a TextMesh score label upward and then hides it, with a colour chosen for the crazy or
 * the normal state.
 */
using DG.Tweening;
using UnityEngine;

namespace Com.ZenveTro.Basketball
{
    /// <summary>
    /// 文字说明闪现
    /// </summary>
    public class BlurScore : MonoBehaviour
    {
        /// <summary>
        /// Each enable tweens the local y up one unit over one second and then deactivates the
        /// object, so showing the label again means enabling it again.
        /// </summary>
        private void OnEnable()
        {
            float localposY = transform.localPosition.y;
            transform.DOLocalMoveY(localposY + 1, 1).OnComplete(() =>
            {
                gameObject.SetActive(false);
            });
        }

        public Color crazyScoreColor;
        public Color scoreColor;
        /// <summary>
        /// 疯狂状态下颜色
        /// </summary>
        /// <param name="isCrazyStatus"></param>
        public void SetScoreColor (bool isCrazyStatus)
        {
            // Looks up the TextMesh on this same object at every call.
            if(isCrazyStatus){
                this.GetComponent<TextMesh>().color = crazyScoreColor;
            }else{
                this.GetComponent<TextMesh>().color = scoreColor;
            }
            
         
        }
    }
}

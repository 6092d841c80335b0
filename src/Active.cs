/*
 * Keeps the assigned 2D collider off from Start until time seconds of scaled game time (0.1 by
 * default) have passed, then enables it; the counter is never reset, so a collider turned off
 * again is turned back on at the next frame.
 */
using UnityEngine;

/// <summary>
/// 磁吸组件
/// </summary>
public class Active : MonoBehaviour
{

    public Collider2D collider;

    void Start()
    {
        collider.enabled = false;
    }

    /// <summary>
    /// 磁吸解除时间
    /// </summary>
    public float time = .1f;
    private float delay = 0;

    void Update()
    {
        if (!collider.enabled)
        {
            if (delay < time)
            {
                delay += Time.deltaTime;
            }
            else
            {
                collider.enabled = true;
            }
        }
    }
}

/*
 * Moves the object up in world space at 30 units per second and destroys it once its y passes 10.
 */
using UnityEngine;


public class ScrollBlockMove : MonoBehaviour
{

    private int speed = 30;

    void Start()
    {

    }

    void Update()
    {

        Vector3 v = this.transform.position;
        v.y += speed * Time.deltaTime;
        this.transform.position = v;

        if (v.y > 10)
        {
            Destroy(this.gameObject);
        }
    }
}

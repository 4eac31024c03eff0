/*
 * Moves the camera toward the tracked transform plus a fixed offset at a capped speed, taking one
 * step of up to 50 units per second of frame time at start and then speed units per second each
 * frame.
 */
using UnityEngine;
using DG.Tweening;

public class CameraFollow : MonoBehaviour
{
    [SerializeField]
    private Transform trackingObject;

    [SerializeField]
    private Vector2 sourceAspect;

    [SerializeField]
    private Vector3 offset;

    [SerializeField]
    private bool offsetByAspect;

    public float speed;

    void Start()
    {
        if (trackingObject)
        {
            transform.position = Vector3.MoveTowards(transform.position, trackingObject.position + offset, 50 * Time.deltaTime);
        }
    }
    void Update()
    {
        //在相机达到指定位置前一直移动

        if (trackingObject)
        {
            // MoveTowards never overshoots: with speed 10 at 60 frames per second, the camera
            // closes about 0.17 units per frame until it sits on the target point.
            transform.position = Vector3.MoveTowards(transform.position, trackingObject.position + offset, speed * Time.deltaTime);
        }
       
    }
}

/*
 * Each frame this moves the object to the assigned transform's position, without copying its
 * rotation.
 */
using UnityEngine;

/// <summary>
/// 挂载在瓶子上方，用于监听环境碰撞体
/// </summary>
public class BottleTouchTrigger : MonoBehaviour
{
    [SerializeField,Header("进行跟随的transform")]
    private Transform _transform;

    void Start()
    {
    }



    void Update()
    {
        gameObject.transform.position = _transform.position;
    }
}

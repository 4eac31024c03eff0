/*
 * Each frame copies the bottle's x and y onto this object and keeps its own z, so it tracks the
 * bottle in that plane.
 */
using UnityEngine;

/// <summary>
/// 摄像机进行跟随的脚本
/// </summary>
public class BottleFollow : MonoBehaviour
{
    [SerializeField, Header("瓶子物体")]
    private GameObject bottle;

    private GameObject _bottle;

    private void Start()
    {
        _bottle = bottle;
    }

    private void Update()
    {
        //瓶子x，y的位置和自身进行同步，z轴位置不变
        gameObject.transform.position = new Vector3(_bottle.transform.position.x, _bottle.transform.position.y, transform.position.z);
    }
}

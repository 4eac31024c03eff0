/*
 * Pushes a chair's rigidbody whenever any collider enters this trigger, and also broadcasts the
 * chair-fall event when that collider is the player.
 */
using DG.Tweening;
using UnityEngine;

public class ArmChairFallByForce : MonoBehaviour
{
    string playerTag = Singleton<TagType>.instance.tagDictionary[(int)TagEnum.player];
    [Header("施加力的大小")]
    [SerializeField]
    private float addForce;
    [Header("力的方向")]
    [SerializeField]
    private Vector3 forceVcetor;
    [Header("受力物体")]
    [SerializeField]
    private GameObject forceSuffer;
    private Rigidbody body;




    #region start-update
    // Start
    void Start()
    {
        body = forceSuffer.GetComponent<Rigidbody>();
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    #endregion

    #region 注册和事件

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.ArmChairFallDown.BroadcastEvent();
        }
        DebugHelper.Log("椅子受力");
        // VelocityChange ignores mass, so direction (1,0,0) with a size of 5 adds 5 units/s along
        // x at once; the push happens for every entering collider, not only the player.
        body.AddForce(forceVcetor * addForce, ForceMode.VelocityChange);
    }

    #endregion
}

/*
 * Drives two virtual cameras that share one follow target, and each frame picks the one the brain
 * shows from the upper camera's height. Other code can switch both cameras off, switch them back
 * on, or point both at a new transform.
 */
using Cinemachine;
using UnityEngine;

public class CineMachineController : MonoBehaviour
{
    private CinemachineBrain _cinemachineBrain;
    [Header("上半区相机")]
    [SerializeField]
    private CinemachineVirtualCamera _upperCamera;
    [Header("下半区相机")]
    [SerializeField]
    private CinemachineVirtualCamera _downCamera;
    



    GameObject upperFollow;
    GameObject downFollow;
    // Start is called before the first frame update
    void Start()
    {
        _cinemachineBrain = GetComponent<CinemachineBrain>();
        _upperCamera.MoveToTopOfPrioritySubqueue();
        upperFollow = _upperCamera.Follow.gameObject;
        downFollow = _downCamera.Follow.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        TopCameraChange();
    }
    /// <summary>
    /// 相机在上半区时切换
    /// </summary>
    void TopCameraChange()
    {
        // Once the upper camera rises above y = 100, the lower camera moves to the top of its
        // priority subqueue, so among equal priorities the brain switches to it; at 100 or below,
        // the upper camera wins again.
        if (_upperCamera.transform.position.y > 100)
        {
            _downCamera.MoveToTopOfPrioritySubqueue();
        }
        else
        {
            _upperCamera.MoveToTopOfPrioritySubqueue();
        }
    }

    public void StopFollow()
    {
        _upperCamera.gameObject.SetActive(false);
        _downCamera.gameObject.SetActive(false);
    }

    public void BeginFollow()
    {
        _upperCamera.gameObject.SetActive(true);
        _downCamera.gameObject.SetActive(true);
    }

    public void FollowTrans(Transform trans)
    {
        _upperCamera.Follow = trans;
        _downCamera.Follow = trans;
    }
}

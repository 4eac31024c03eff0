/*
 * Keeps a light aimed at a target each frame and switches its intensity on or off as scenes
 * change. The original intensity is read once at start; the scene-entry handlers either restore it
 * or set it to zero. The subscriptions made in Start are removed on destroy.
 */
using UnityEngine;
using UnityEngine.UIElements;

public class LightFollow : MonoBehaviour
{
    [Header("摄像机和瞄准物的偏移量")]
    [SerializeField]
    private Vector3 offset;
    [Header("瞄准目标")]
    [SerializeField]
    private Transform target;
    private Vector3 direction;
    private float lightIntensity;
    /// <summary>
    /// Starts true so the light aims from the first frame; LightFollowDisable leaves the light at
    /// its current rotation.
    /// </summary>
    private bool isFollow = true;
    #region start-update

    // Use this for initialization
    void Start()
    {
        lightIntensity = GetComponent<Light>().intensity;
        Subscribe();
    }
    // Update is called once per frame
    void Update()
    {
        if (isFollow)
            DirectionCount();
    }

    private void DirectionCount()
    {
        direction = this.transform.position - target.position;
        // Light minus target points away from the target, so negating it aims the light's forward
        // axis at the target; for example, a light at (0,5,0) and a target at the origin give
        // (0,-1,0).
        direction = direction.normalized * -1;
        this.transform.rotation = Quaternion.LookRotation(direction);
    }

    #endregion


    #region 注册和事件
    void Subscribe()
    {
        EventManager.EnterNormalScene.Subscribe(LightEnable);
        EventManager.EnterRandomScene.Subscribe(LightEnable);
        EventManager.EnterGreenHandScene.Subscribe(LightEnable);
        EventManager.EnterLoginScene.Subscribe(LightDisable);
        EventManager.EnterMainUiScene.Subscribe(LightEnable);
        EventManager.EnterQAndAScene.Subscribe(LightEnable);
        
    }
    void RemoveSubscribe()
    {
        EventManager.EnterNormalScene.RemoveEventHandler(LightEnable);
        EventManager.EnterRandomScene.RemoveEventHandler(LightEnable);
        EventManager.EnterGreenHandScene.RemoveEventHandler(LightEnable);
        EventManager.EnterLoginScene.RemoveEventHandler(LightDisable);
        EventManager.EnterMainUiScene.RemoveEventHandler(LightEnable);
        EventManager.EnterQAndAScene.RemoveEventHandler(LightEnable);
    }

    /// <summary>
    /// Three overloads exist because the scene events pass different arguments; the compiler picks
    /// the one that matches each event's handler type, and all of them restore the cached
    /// intensity.
    /// </summary>
    void LightEnable()
    {
        GetComponent<Light>().intensity = lightIntensity;
    }
    void LightEnable(RandomLevelEnum e)
    {
        GetComponent<Light>().intensity = lightIntensity;
    }
    void LightEnable(MainSceneEnum e)
    {
        GetComponent<Light>().intensity = lightIntensity;
    }
    void LightDisable()
    {
        GetComponent<Light>().intensity = 0;
    }

    private void OnDestroy()
    {
        RemoveSubscribe();
    }
    #endregion

    public void LightFollowEnable()
    {
        isFollow = true;
    }

    public void LightFollowDisable()
    {
        isFollow = false;
    }
}

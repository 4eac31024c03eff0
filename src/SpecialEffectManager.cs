/*
 * Declares the effect classes. SpecialEffectManager stores a bottle object and a camera and builds
 * one AmbientLightEffect and one CameraSpecialEffect in its constructor. The shake, dark screen,
 * mirror and update methods have empty bodies, so calling them changes nothing.
 * CameraSpecialEffect only holds shake values with the same defaults as ShakeCamera.
 */
using UnityEngine;

public class AmbientLightEffect
{
    public AmbientLightEffect()
    {

    }

    public void AmbientLightUpdate()
    {

    }
}

public class CameraSpecialEffect
{
    #region 摄像机震动效果

    [Header("震动角度X轴")]
    public float shakeLevelX = 3f;

    [Header("震动角度Y轴")]
    public float shakeLevelY = 3f;

    [Header("震动角度Z轴")]
    public float shakeLevelZ = 3f;

    [Header("震动时间")]
    public float setShakeTime = 0.5f;

    [Header("震动次数")]
    public float shakeFps = 45f;

    [Header("震动距离")]
    public float dis = 1f;

    [Header("震动幅度是否随机")]
    public bool shakeLevelRandom = true;

    private float fps;
    private float shakeTime;
    private float frameTime;
    Color color;
    #endregion

    #region 特殊光效项目
    public GameObject light;
    #endregion

    public CameraSpecialEffect()
    {

    }

    /// <summary>
    /// Its parameters share names with the fields and shadow them inside the body.
    /// </summary>
    public void ShakeCamera(float shakeLevelX = 3f, float shakeLevelY = 3f, float shakeLevelZ = 3f, float setShakeTime = 0.5f, float shakeFps = 45f, float dis = 1f)
    {
    }

    //特效的主要Updata
    public void CameraSpecialUpdate()
    {
    }
}







/// <summary>
/// Carries only a SpecialEffectEnum value.
/// </summary>
public class SpecialEffectBase//特效类缩写
{
    public SpecialEffectEnum specialEffect;
}
public class SpecialEffectManager
{
    GameObject _bottle;
    Camera _mainCamera;

    AmbientLightEffect _ambientLightEffect;//环境光
    CameraSpecialEffect _cameraSpecialEffect;//摄像机特定影响管理
    /// <summary>
    /// The config parameter is neither stored nor read, so its values do not reach the
    /// CameraSpecialEffect, which keeps its own defaults.
    /// </summary>
    public SpecialEffectManager(GameObject bottle, Camera mainCamera, SpecialEffectConfig _specialEffectConfig)
    {
        _bottle = bottle;
        _mainCamera = mainCamera;

        _ambientLightEffect = new AmbientLightEffect();
        _cameraSpecialEffect = new CameraSpecialEffect();

    }


    public void ShakeCameraAndDarkScreen(float shakeLevelX = 3f, float shakeLevelY = 3f, float shakeLevelZ = 3f, float setShakeTime = 0.5f, float shakeFps = 45f, float dis = 1f)
    {

    }

    public void DarkScreenOpen()
    {
    }

    public void DarkScreenClose()
    {

    }

    //镜像效果
    public void CameraMirrorSetting(bool vertical, bool horizontal)
    {
    }

    public void SpecialEffectManagerUpdate()//启动特效系统
    {

    }
}

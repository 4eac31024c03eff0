/*
 * Asset of camera shake values mirroring ShakeCamera's fields; SpecialEffectManager receives one
 * in its constructor without storing it.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SpecialEffectCofnig",menuName ="创建特殊效果配置")]
public class SpecialEffectConfig : ScriptableObject
{
    [Header("摄像机震动效果")]
    public float shakeLevelX = 3f;

    public float shakeLevelY = 3f;

    public float shakeLevelZ = 3f;

    public float setShakeTime = 0.5f;

    public float shakeFps = 45f;

    public float dis = 1f;

    public bool shakeLevelRandom = true;
}

/*
 * Asset holding the sprite shown for each light question kind.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "LightQAndAConfig", menuName = "创建灯光问题配置")]
public class LightQAndAConfig : ScriptableObject
{
    public LightQAndAEnumSpriteDictionary dic;
}

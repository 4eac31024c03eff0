/*
 * Asset holding the card prefabs, which its header labels 1 to 12.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "TowForCodeConfig", menuName = "创建24点游戏模型配置")]
public class TwoFourCodeConfig : ScriptableObject
{
    [Header("1-12的牌预设")] public List<GameObject> Poker;
}

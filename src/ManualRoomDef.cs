/*
 * Component on a hand-built room that marks where the bottle starts.
 */
using UnityEngine;
using Sirenix.OdinInspector;

public class ManualRoomDef : MonoBehaviour
{
    [Header("瓶子起始位置")] public Transform bottleInit;
}

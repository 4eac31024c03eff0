/*
 * Holds two inspector-set flags, one per axis, for horizontal and vertical mirroring.
 */
using UnityEngine;

/// <summary>
/// 镜像摄像机，翻转画面的水平和垂直方向
/// </summary>
public class MirrorCamera : MonoBehaviour
{
    public bool flipHorizontal;
    public bool flipVertical;
}

using DG.Tweening;
using UnityEngine;

/// <summary>
/// No behaviour.
/// </summary>
public class RayCastDetection : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}

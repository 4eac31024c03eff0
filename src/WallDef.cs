using UnityEngine;

/// <summary>
/// This component has no fields and does nothing.
/// </summary>
public class WallDef : MonoBehaviour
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

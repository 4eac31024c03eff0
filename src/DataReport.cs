using Umeng;
using UnityEngine;

public class DataReport : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Sends an analytics event every frame this component is enabled.
        Analytics.Event("AA", "");
    }
}

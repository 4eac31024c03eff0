/*
 * Freezes game time while Left Shift is held and restores the time scale captured in Start as soon
 * as it is released.
 */
using UnityEngine;

public class DebugFunction : MonoBehaviour
{
    private float initTimeScale;
    private void Start()
    {
        initTimeScale = Time.timeScale;
    }

    void Update()
    {
        Suspend();
    }

    private void Suspend()
    {
        if (Input.GetKey(KeyCode.LeftShift))
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = initTimeScale;
        }
    }
}

/*
 * Shakes the camera object named CM vcam1 for setShakeTime seconds after the component is enabled,
 * then disables itself and resets that camera's rotation to Euler (0, 25, 0). Awake disables the
 * component, so a shake begins only when enabled is set true, which runs OnEnable and restarts the
 * timer.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance;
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
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

        if (RenderSettings.ambientSkyColor != Color.black)
        {
            color = RenderSettings.ambientSkyColor;
        }


        enabled = false;
    }


    void OnEnable()
    {
        shakeTime = setShakeTime;
        // Starting above 1/shakeFps makes the first Update after enabling shake at once: with 45
        // the threshold is about 0.022, and 0.03 already exceeds it.
        frameTime = 0.03f;
    }
    void Update()
    {
        if (enabled && shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            if (shakeTime <= 0)
            {
                enabled = false;
                GameObject.Find("CM vcam1").transform.rotation = Quaternion.Euler(new Vector3(0f, 25f, 0));
            }
            else
            {
                frameTime += Time.deltaTime;
                if (frameTime > (1.0 / shakeFps))
                {
                    frameTime = 0;
                    if (shakeLevelRandom)
                    {
                        // Each angle is drawn uniformly within plus or minus its level, for
                        // example -3 to 3 degrees, with 25 added on Y.
                        GameObject.Find("CM vcam1").transform.rotation = Quaternion.Euler(new Vector3(
                            shakeLevelX - shakeLevelX * 2 * Random.value,
                            shakeLevelY - shakeLevelY * 2 * Random.value + 25f,
                            shakeLevelZ - shakeLevelZ * 2 * Random.value
                        ));
                    }
                    else
                    {
                        // Random.Range(0, 2) returns 0 or 1, so each angle lands on exactly plus
                        // or minus its level.
                        GameObject.Find("CM vcam1").transform.rotation = Quaternion.Euler(new Vector3(
                            shakeLevelX - shakeLevelX * 2 * Random.Range(0, 2),
                            shakeLevelY - shakeLevelY * 2 * Random.Range(0, 2) + 25f,
                            shakeLevelZ - shakeLevelZ * 2 * Random.Range(0, 2)
                        ));
                    }

                    // Integer Random.Range(-1, 1) returns -1 or 0, so each axis moves by -dis or
                    // not at all, and the offsets add up on the follow object's position across
                    // steps.
                    GameObject.Find("CameraFollowObject").transform.position += new Vector3(
                        dis * Random.Range(-1, 1),
                        dis * Random.Range(-1, 1),
                        dis * Random.Range(-1, 1)
                    );





                }

            }

        }
    }


}

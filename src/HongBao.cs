/*
 * At start this object may remove itself, with a chance that falls as the stored AD count rises.
 * When a Player-tagged collider touches it, it opens a Canvas page and removes itself.
 */
using UnityEngine;

public class HongBao : MonoBehaviour
{
    private void Start()
    {
        // Destroy takes effect at the end of the frame, so the AD-based rolls below still run for
        // levels below 2.
        if (PlayerPrefs.GetInt("Level") < 2)
        {
            Destroy(gameObject);
        }
        if (PlayerPrefs.GetInt("AD") < 5)
        {
            Debug.Log("90%概率销毁");
            // Integer Range(1, 21) returns 1 to 20, so "< 19" hits 18 of 20 values, which is 90%.
            // The later branches hit 16, 14, 13, 12 and 11 of 20, giving 80, 70, 65, 60 and 55%.
            if (UnityEngine.Random.Range(1, 21) < 19)
            {
                Destroy(gameObject);
            }
        }
        else if (PlayerPrefs.GetInt("AD") < 10)
        {
            Debug.Log("80%概率销毁");
            if (UnityEngine.Random.Range(1, 21) < 17)
            {
                Destroy(gameObject);
            }
        }
        else if (PlayerPrefs.GetInt("AD") < 15)
        {
            Debug.Log("70%概率销毁");
            if (UnityEngine.Random.Range(1, 21) < 15)
            {
                Destroy(gameObject);
            }
        }
        else if (PlayerPrefs.GetInt("AD") < 20)
        {
            Debug.Log("65%概率销毁");
            if (UnityEngine.Random.Range(1, 21) < 14)
            {
                Destroy(gameObject);
            }
        }
        else if (PlayerPrefs.GetInt("AD") < 30)
        {
            Debug.Log("60%概率销毁");
            if (UnityEngine.Random.Range(1, 21) < 13)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            Debug.Log("55%概率销毁");
            if (UnityEngine.Random.Range(1, 21) < 12)
            {
                Destroy(gameObject);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        // It activates Canvas child 4, which is one of the pages that block bottle jumps in
        // ZBottleControl. It also stores 场景 in redpacketType.
        if (other.gameObject.tag == "Player")
        {
            GameObject.Find("Canvas").transform.GetChild(4).gameObject.SetActive(true);//显示红包页面
            PlayerPrefs.SetString("redpacketType", "场景");
            Destroy(gameObject);
        }
    }
}

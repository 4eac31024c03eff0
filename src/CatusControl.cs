using UnityEngine;

/// <summary>
/// Fires the cactus event on every player entry into the trigger.
/// </summary>
public class CatusControl : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];


    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.BottleTouchCatus.BroadcastEvent();
        }
    }
}

/*
 * Watches a rigidbody book until it moves, then waits for it to settle. Once it has moved away
 * from its starting position, it is marked touched and broadcasts BottleInterationBook(false).
 * After that, each frame checks whether it has come to rest tilted on Z, and if so freezes it as
 * kinematic. Trigger entries broadcast BottleInterationBook(true) for the player after the touch,
 * and play a fall sound on ground contact.
 */
using UnityEngine;


public class BookSetting : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    string platformTag = TagType.instance.tagDictionary[(int)TagEnum.platform];

    string groundTag = TagType.instance.tagDictionary[(int)TagEnum.ground];

    private Rigidbody body;

    /// <summary>
    /// Set once by MoveDetection and never cleared, so movement is checked only until the first
    /// move.
    /// </summary>
    private bool isTouch;

    private bool isStop;

    /// <summary>
    /// Set only in Start, so movement is always measured from the spawn point.
    /// </summary>
    private Vector3 lastPos;

    private Vector3 initAngule;

    // Start is called before the first frame update
    void Start()
    {
        body = GetComponent<Rigidbody>();
        lastPos = transform.position;
        initAngule = transform.rotation.eulerAngles;
        EventManager.SoundInit.BroadcastEvent(gameObject);
    }

    // Update is called once per frame
    void Update()
    {
        if (!isTouch)
        {
            MoveDetection();
        }
        if (isTouch && !isStop)
        {
            StopDetection();
        }
    }
    private void MoveDetection()
    {
        // Squared distance is compared, so 0.1 means about 0.316 units: a 0.3 shift gives 0.09 and
        // does not count, while 0.4 gives 0.16 and does.
        if (Mathf.Abs((lastPos - transform.position).sqrMagnitude) > 0.1)
        {
            isTouch = true;
            EventManager.BottleInterationBook.BroadcastEvent(false);
        }
    }

    private void StopDetection()
    {
        Vector3 pos = new Vector3(0, 0, 0);
        float zDistance = Mathf.Abs(initAngule.z - transform.rotation.eulerAngles.z);
        if (body.velocity.Equals(pos))
        {
            // Both velocities must be exactly zero and the Z angle must differ from its start by
            // over 0.1 degrees, so a book that settles unrotated keeps simulating.
            if (body.angularVelocity.Equals(pos) && zDistance > 0.1)
            {
                body.isKinematic = true;
                DebugHelper.Log("书本停止");
                isStop = true;
            }
        }
    }


    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == playerTag && isTouch)
        {
            EventManager.BottleInterationBook.BroadcastEvent(true);
        }
        //途中掉落地面
        if (other.tag == groundTag)
        {
            EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.bookFall, SoundSettingEnum.normalEffect, gameObject);
        }
    }
}

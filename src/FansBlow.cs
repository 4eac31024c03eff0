/*
 * Pushes the player with wind. While the player stays in the trigger, it broadcasts FansBlowBottle
 * each physics step with blowForce and a direction set once in Start: -1 when blowDir is true, 1
 * otherwise. Start also begins a looping fan sound, and Update calls Play on the particle system
 * every frame.
 */
using UnityEngine;

public class FansBlow : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("风扇力度")]
    [SerializeField]
    private float blowForce;

    [Header("风的方向（true：左；false：右")]
    [SerializeField]
    private bool blowDir;

    [Header("风的粒子效果")]
    [SerializeField]
    private ParticleSystem blowParticle;

    int dir = 0;

    private void Start()
    {
        EventManager.SoundPlay.BroadcastEvent(SoundClipEnum.fans, SoundSettingEnum.loopEffect, gameObject);
        if (blowDir)
        {
            dir = -1;
        }
        else
        {
            dir = 1;
        }
    }

    private void Update()
    {
        blowParticle.Play();
    }

    private void OnTriggerEnter(Collider other)
    {

    }

    private void OnTriggerStay(Collider other)
    {
        if (other.tag == playerTag)
        {
            EventManager.FansBlowBottle.BroadcastEvent(blowForce, dir);
        }
    }
}

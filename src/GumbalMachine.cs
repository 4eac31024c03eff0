using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps the particles running only while the player is inside.
/// </summary>
public class GumbalMachine : MonoBehaviour
{
    string playerTag = TagType.instance.tagDictionary[(int)TagEnum.player];

    [Header("粒子效果")]
    [SerializeField]
    private ParticleSystem gumbalParticle;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void OnTriggerStay(Collider other)
    {
        // The isPlaying check stops Play from restarting the effect every physics step.
        if (other.tag == playerTag && gumbalParticle.isPlaying == false)
        {
            gumbalParticle.Play();
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == playerTag)
        {
            gumbalParticle.Stop();
        }
    }
}

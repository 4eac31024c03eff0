/*
 * For the easter-egg random level, mirrors the camera view on a random axis and starts a recurring
 * camera shake; leaving that level turns both the mirroring and the shake off. Each frame it also
 * moves a follower object onto the bottle, copying the bottle's depth only while the shake
 * component is enabled.
 */
using UnityEngine;

public class SpecialEffectText : MonoBehaviour
{
    private MirrorCamera _mirrorCamera;

    [SerializeField]
    private GameObject bottleFollow;

    [SerializeField]
    private GameObject bottle;
    
    bool isShake;

    private void Start()
    {
        _mirrorCamera = GetComponent<MirrorCamera>();
        EventManager.EnterRandomScene.Subscribe(SpecialEffect);
        EventManager.QuitRandomScene.Subscribe(SpecialEffectRemove);
    }

    private void SpecialEffect(RandomLevelEnum e)
    {
        if(e == RandomLevelEnum.EasterEgg)
        {
            DebugHelper.Log("随机翻转关卡");
            // Range(1,199) gives 1 to 198, so dividing by 100 yields 0 for 1–99 and 1 for 100–198,
            // 99 values each. The loop below rerolls the all-zero pair, which leaves horizontal
            // only, vertical only and both flips equally likely at one third each.
            int horizontal = Random.Range(1, 199) / 100;
            int vertical = Random.Range(1, 199) / 100;
            while (horizontal == 0 && vertical == 0)
            {
                horizontal = Random.Range(1, 199) / 100;
                vertical = Random.Range(1, 199) / 100;

            }
            if (horizontal == 0)
            {
                _mirrorCamera.flipHorizontal = false;
            }
            else
            {
                _mirrorCamera.flipHorizontal = true;
            }
            if (vertical == 0)
            {
                _mirrorCamera.flipVertical = false;
            }
            else
            {
                _mirrorCamera.flipVertical = true;
            }
            isShake = true;
        }
    }

    private void SpecialEffectRemove(RandomLevelEnum e)
    {
        if (e == RandomLevelEnum.EasterEgg)
        {
            _mirrorCamera.flipHorizontal = false;
            _mirrorCamera.flipVertical = false;
            isShake = false;
            ShakeCamera.instance.enabled = false;
        }
    }

    private void Update()
    {
        if (ShakeCamera.instance.enabled)
            bottleFollow.transform.position = new Vector3(bottle.transform.position.x, bottle.transform.position.y, bottle.transform.position.z);
        else
            bottleFollow.transform.position = new Vector3(bottle.transform.position.x, bottle.transform.position.y, bottleFollow.transform.position.z);

        // While the effect is on, the shake is switched on at frames whose count leaves remainder
        // 1 when divided by 400, such as 401 and 801; this component switches it off only in
        // SpecialEffectRemove.
        if (isShake && Time.frameCount % 400 == 1) {
            DG.Tweening.Core.Debugger.Log("摇晃镜头");
            ShakeCamera.instance.enabled = true;
        }
    }

    private void OnDestroy()
    {
        EventManager.EnterRandomScene.RemoveEventHandler(SpecialEffect);
        EventManager.QuitRandomScene.RemoveEventHandler(SpecialEffectRemove);
    }
}

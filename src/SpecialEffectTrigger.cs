/*
 * Stores the given SpecialEffectManager and calls Subscribe from its constructor; Subscribe and
 * RemoveSubscribe have empty bodies.
 */
using UnityEngine;

public class SpecialEffectTrigger
{

    #region 启用
    private readonly SpecialEffectManager _specialEffectManager;

    public SpecialEffectTrigger(SpecialEffectManager specialEffectManager)
    {
        _specialEffectManager = specialEffectManager;
        Subscribe();
    }

    public void Subscribe()
    {
    }

    public void RemoveSubscribe()
    {
    }
    #endregion
}

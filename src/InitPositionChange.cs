/*
 * Places this object at a second start point if the player has left the main UI scene before. A
 * stored scene value of 1 marks that, and leaving the main UI scene sets it, so the next enable
 * moves the object.
 */
using System;
using UnityEngine;

public class InitPositionChange : MonoBehaviour
{
    [Header("第二初始位")] 
    [SerializeField] 
    private Transform secondTrans = null;

    private int isBegin;

    private void OnEnable()
    {
        isBegin = SceneDataService<int>.SceneDataGet(SceneEnum.mainScene);
        if (isBegin == 1)
        {
            transform.position = secondTrans.position;
        }
        
        EventManager.QuitMainUiScene.Subscribe(Begin);
    }

    private void Begin(MainSceneEnum e)
    {
        isBegin = 1;
        SceneDataService<int>.SceneDataSet(SceneEnum.mainScene, 1);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnDisable()
    {
        EventManager.QuitMainUiScene.RemoveEventHandler(Begin);
    }

    private void OnDestroy()
    {
        
    }
}

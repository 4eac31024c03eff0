/*
 * Declares a class holding one private SoundClipEnum field and an empty constructor.
 */
using UnityEngine;
using UnityEngine.ResourceManagement.AsyncOperations;


public class SoundConfigContainer
{
    private SoundClipEnum e;

    public SoundConfigContainer()
    {

    }

}

/*
 * Holds only empty Start and Update methods and no state.
 */
using UnityEngine;

public class TerminusRoomSelect
{
    void Start()
    {
        
    }

    void Update()
    {
    }
}

/*
 * Holds a public lookup from integer codes 0 through 8 to string names, which the constructor
 * fills when an instance is created.
 */
using System.Collections.Generic;

public class PlayerPrefsType : Singleton<PlayerPrefsType>
{
    public Dictionary<int, string> PlayerPrefsDictionary;

    public PlayerPrefsType()
    {
        // Entries can be listed in any order because lookup is by key, but a repeated code would
        // make this initializer throw.
        this.PlayerPrefsDictionary = new Dictionary<int, string>
        {
            { 2, "normalLevel" },
            { 3, "RandomLevel" },
            { 5, "qAndALevel" },
            { 1, "IsGreenHand" },
            {0,"mainScene" },
            {4,"challangeScene" },
            {6,"textScene" },
            {7,"loginScene" },
            {8,"none" }
        };
    }
}

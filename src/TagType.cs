/*
 * Maps integer codes 0 through 9 to string names in a public dictionary that the constructor
 * fills.
 */
using System.Collections.Generic;


public  class TagType : Singleton<TagType>
{

    public Dictionary<int, string> tagDictionary;

    public TagType()
    {
        // Reading a code outside 0 to 9 with the indexer throws KeyNotFoundException, while
        // TryGetValue returns false.
        this.tagDictionary = new Dictionary<int, string>
        {
            { 1, "Platform" },
            { 2, "Ground" },
            { 3, "Player" },
            { 4, "Finish" },
            { 5, "MainCamera" },
            { 6, "SubCamera" },
            {0,"Untagged" },{ 7,"PlayerTouch" },{ 8, "Wall" },{ 9, "Fail" }

        };
    }
}

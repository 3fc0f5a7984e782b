// A plain stand-in for tk2d, the 2D sprite toolkit (a renderer): it draws nothing and keeps the
// sprite, sorting order and size that the game's scripts set.
using System;
using UnityEngine;

/// <summary>The names of a collection's sprites; a sprite's id is its index.</summary>
public class tk2dSpriteCollectionData : UnityEngine.Object
{
    public string[] spriteNames;

    public int GetSpriteIdByName(string name)
    {
        return Array.IndexOf(spriteNames, name);
    }
}

public class tk2dSprite : MonoBehaviour
{
    public tk2dSpriteCollectionData Collection;
    public int spriteId;
    public int SortingOrder;

    public void SetSprite(int newSpriteId)
    {
        spriteId = newSpriteId;
    }
}

public class tk2dSlicedSprite : MonoBehaviour
{
    public Vector2 dimensions;
}

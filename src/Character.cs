using UnityEngine;

/// <summary>
/// Serializable so entries can be edited inside a database asset in the inspector.
/// </summary>
[System.Serializable]
public class Character
{
    //Script is just a simple reference for the birdie2 which is the one the player travels with and fires different bullets, this is all required for the characters and stuff
    public string characterName;
    /// <summary>
    /// Swapped onto Birdie2's artwork renderer.
    /// </summary>
    public Sprite characterSprite;
}

using UnityEngine;

/// <summary>
/// Database asset of the characters that Birdie2 can show.
/// </summary>
public class CharacterDB : ScriptableObject
{
    public Character[] characters;

    public Character getCharacter(int index)
    {
        return characters[index];
    }
}

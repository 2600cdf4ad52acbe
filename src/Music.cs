using UnityEngine;

/// <summary>
/// Keeps the music object alive across scene loads.
/// </summary>
public class Music : MonoBehaviour
{
    private void Awake()
    {
        // The copy met on returning to its scene gives way to the one already kept.
        if (FindObjectsOfType<Music>().Length > 1) Destroy(gameObject);
        else DontDestroyOnLoad(transform.gameObject);
    }

}

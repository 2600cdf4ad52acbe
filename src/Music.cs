using UnityEngine;

/// <summary>
/// Keeps the music object alive across scene loads.
/// </summary>
public class Music : MonoBehaviour
{
    private void Awake()
    {
        // Returning to its scene creates another copy each time.
        DontDestroyOnLoad(transform.gameObject);
    }

}

using UnityEngine;

/// <summary>
/// Empty marker type; Enemy detects crates by this component.
/// </summary>
public class Crate : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

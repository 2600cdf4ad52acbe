using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays the static levelCount under a "Damage" label.
/// </summary>
public class LevelText : MonoBehaviour
{
    //This is required for the script and what the level has as text, this is also how the int displays the level count
    public Text LevelCountText;
    /// <summary>
    /// Static, so it keeps counting across scene loads.
    /// </summary>
    public static int levelCount;

    // Start is called before the first frame update
    void Start()
    {
        // Overrides any inspector value with this object's own Text.
        LevelCountText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        LevelCountText.text = "Damage: " + levelCount.ToString();
    }
}

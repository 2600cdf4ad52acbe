using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the static kill count, refreshed every frame.
/// </summary>
public class EnemyText : MonoBehaviour
{
    // Simple class for the text of how many enemies you have killed
    public Text enemyCountText;
    /// <summary>
    /// Static, so it persists across scene loads and is shared by all instances.
    /// </summary>
    public static int enemyScore;

    // Start is called before the first frame update
    void Start()
    {
        // Overrides any inspector value with this object's own Text.
        enemyCountText = GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        enemyCountText.text = "Enemies: " + enemyScore.ToString();
    }
}

using UnityEngine;

/// <summary>
/// Echoes exceptions to the log and survives scene loads.
/// </summary>
public class ExceptionHandler : MonoBehaviour
{
    private void Awake()
    {
        // The copy met on reloading its scene gives way to the one already kept and subscribed.
        if (FindObjectsOfType<ExceptionHandler>().Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        Application.logMessageReceived += HandleException;
        DontDestroyOnLoad(gameObject);
    }

    void HandleException(string logString, string stackTrace, LogType type)
    {
        if (type==LogType.Exception)
        {
            // Debug.Log is a Log type, so this never re-enters the exception branch.
            Debug.Log(logString);
        }
    }
}

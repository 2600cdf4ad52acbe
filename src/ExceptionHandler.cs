using UnityEngine;

/// <summary>
/// Echoes exceptions to the log and survives scene loads.
/// </summary>
public class ExceptionHandler : MonoBehaviour
{
    private void Awake()
    {
        // Subscribed on each Awake; duplicate instances would each log every exception.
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

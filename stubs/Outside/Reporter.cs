// Stand-in for the Reporter log-viewer asset (outside code): it keeps the logged lines and its
// OnGUIDraw shows the ones not shown yet on the console.
using System.Collections.Generic;
using UnityEngine;

public class Reporter : MonoBehaviour
{
    private readonly List<string> _logs = new List<string>();
    private int _shownLogsCount;

    private void OnEnable()
    {
        Application.logMessageReceived += OnLogMessageReceived;
    }

    private void OnDisable()
    {
        Application.logMessageReceived -= OnLogMessageReceived;
    }

    public void OnGUIDraw()
    {
        for (; _shownLogsCount < _logs.Count; _shownLogsCount++)
        {
            System.Console.WriteLine($"[Reporter] {_logs[_shownLogsCount]}");
        }
    }

    private void OnLogMessageReceived(string condition, string stackTrace, LogType type)
    {
        _logs.Add($"{type}: {condition}");
    }
}

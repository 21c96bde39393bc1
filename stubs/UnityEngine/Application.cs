// Stand-in for the Unity engine (not rebuilt): Application (data path, version, reachability, log event).
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        static string _persistentDataPath = Prepare(Path.Combine(Path.GetTempPath(), "unity-persistent"));

        /// <summary>Settable by the host; the folder is created when set. PlayerPrefs follows it.</summary>
        public static string persistentDataPath { get => _persistentDataPath; set => _persistentDataPath = Prepare(value); }
        public static string version { get; set; } = "1.0";
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        static string Prepare(string folder) { Directory.CreateDirectory(folder); return folder; }
        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);
    }
}

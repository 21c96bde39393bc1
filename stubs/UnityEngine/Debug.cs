// Stand-in for the Unity engine (not rebuilt): Debug logging (to Console.Error) and LogType.
using System;
using System.Diagnostics;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public static class Debug
    {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);

        /// <summary>An exception thrown by a message or coroutine: logged as Unity does, with its stack trace.</summary>
        internal static void Exception(Exception e) =>
            Emit(e.GetType().Name + ": " + e.Message, e.StackTrace ?? "", LogType.Exception);

        static void Write(object message, LogType type) =>
            Emit(message?.ToString() ?? "Null", new StackTrace(2, false).ToString(), type);

        static void Emit(string condition, string stackTrace, LogType type)
        {
            string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "[Warning] " : "[Error] ";
            Console.Error.WriteLine(prefix + condition + (type == LogType.Exception ? Environment.NewLine + stackTrace : ""));
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}

// Stand-in for UnityEngine's Debug (Unity engine core), written for this project's scripts: messages go to the console and to Application.logMessageReceived.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(LogType.Log, Text(message), "");
        }

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Write(LogType.Warning, Text(message), "");
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Write(LogType.Error, Text(message), "");
        }

        public static void LogException(Exception exception)
        {
            Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
        }

        public static void LogException(Exception exception, Object context)
        {
            LogException(exception);
        }

        // Lines are drawn in the editor's scene view only: nothing to do here.
        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString();
        }

        private static void Write(LogType type, string condition, string stackTrace)
        {
            if (type == LogType.Log)
            {
                Console.Out.WriteLine(condition);
            }
            else
            {
                Console.Error.WriteLine(type + ": " + condition + (stackTrace.Length > 0 ? Environment.NewLine + stackTrace : ""));
            }
            Application.RaiseLog(condition, stackTrace, type);
        }
    }
}

// Stand-in for Firebase Analytics: prints each event with its parameter instead of sending it.
using System;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Console.WriteLine("[Analytics] " + name);
        public static void LogEvent(string name, string parameterName, string parameterValue) => Console.WriteLine("[Analytics] " + name + " " + parameterName + "=" + parameterValue);
        public static void LogEvent(string name, string parameterName, int parameterValue) => LogEvent(name, parameterName, parameterValue.ToString());
    }
}

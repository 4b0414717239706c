// A stand-in for the DarkLogger library, which no package registry here serves: only the members
// that DarkLocalization calls, each writing its entry to standard error.
using System;

namespace DarkLogger
{
    public class DebugLogger
    {
        private static DebugLogger _instance;
        public static DebugLogger Instance => _instance ?? (_instance = new DebugLogger());

        public void Exception(Exception exception)
        {
            Console.Error.WriteLine($"Exception: {exception.GetType()}: {exception.Message}");
        }

        public void Error(string message)
        {
            Console.Error.WriteLine($"Error: {message}");
        }
    }
}

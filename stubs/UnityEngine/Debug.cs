// Stand-in for Unity's Debug: the log goes to the standard error stream, not to the screen.
namespace UnityEngine;

public static class Debug {
    public static void Log(object message) => System.Console.Error.WriteLine(message);
}

namespace CSharpShellCore.Common;

/// <summary>
/// The debugger's side of DebugUtils: the flags that the debugger sets, the event that lets a
/// paused line go on, and the last executed line; all of it is shared across the whole process.
/// </summary>
public static class DebugMode
{
    public static bool IsDebugging { get; set; }
    public static bool HasHitBreakpoint { get; set; }
    public static bool ShouldTerminateExecution { get; set; }
    public static bool GettingProperty { get; set; }

    /// <summary>
    /// Made by DebugUtils.WaitForStep for each paused line; the debugger sets it to go on.
    /// </summary>
    public static ManualResetEventSlim mre;

    public static int LastExecutedLine { get; private set; }

    public static void SetLastExecutedLine(int line)
    {
        LastExecutedLine = line;
    }
}

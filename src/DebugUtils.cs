/*
 * Records debugger state reported by instrumented code and pauses that code at breakpoints. Each
 * DoDebug or DoDebugAsync call stores the calling method, the current file, the class instance and
 * local variables in shared static fields, then passes the line number to DebugMode. When a
 * breakpoint is active and debugging is on, it raises UpdateVariables and blocks until another
 * thread signals DebugMode.mre. ClearUpdateVariables removes every subscriber and resets
 * lastMethodName, so the next call reads the stack frame again.
 */
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Reflection;
using CSharpShellCore.Common;

namespace CSharpShellCore;

public class DebugUtils
{
    /// <summary>
    /// Keys are method name, a dot, then variable name; for example, variable x in Main becomes
    /// "Main.x". TryAdd keeps the first reference stored under a key and ignores later ones.
    /// </summary>
    public static Dictionary<string, VariableReadReference> methodVariables = [];
    public static VariableReadReference currentClassInstance = null;
    public static MethodBase currentMethod = null;
    public static string lastMethodName = string.Empty;
    public static string lastFilePath = string.Empty;
    public static event EventHandler<bool> UpdateVariables;
    public static event EventHandler<string> CurrentExecutingFileChanged;

    public static Task DoDebugAsync(int currentLine, bool? hasHitBreakpoint = null, VariableReadReference classInstanance = null, VariableReadReference variable = null, [CallerFilePath] string filePath = "", [CallerMemberName] string methodName = "")
    {
        // The pool thread that runs DoDebug doesn't hold the caller's frame, so the method is
        // looked up here.
        if (methodName != lastMethodName)
        {
            // Setting lastMethodName here means DoDebug, running on the pool thread with the same
            // methodName, skips its own lookup. That lookup would otherwise find the Task lambda's
            // frame.
            currentMethod = new StackFrame(1, false).GetMethod();
            lastMethodName = methodName;
        }
        return Task.Run(() => DoDebug(currentLine, hasHitBreakpoint, classInstanance, variable, filePath, methodName));
    }

    public static void DoDebug(int currentLine, bool? hasHitBreakpoint = null, VariableReadReference classInstanance = null, VariableReadReference variable = null, [CallerFilePath] string filePath = "", [CallerMemberName] string methodName = "")
    {
        //make sure the console could parse out variables if it needs to
        if (DebugMode.GettingProperty) return;

        if (DebugMode.ShouldTerminateExecution)
        {
            // This only sleeps for 500 ms, and execution then carries on through the rest of the
            // method.
            WaitForTermination();
        }

        if (methodName != lastMethodName)
        {
            // Frame 1 is the direct caller.
            currentMethod = new StackFrame(1, false).GetMethod();
            lastMethodName = methodName;
        }

        if (filePath != lastFilePath)
        {
            lastFilePath = filePath;
            CurrentExecutingFileChanged?.Invoke(null, filePath);
            // Event handlers run synchronously, and then the caller is blocked for a further
            // second on every file switch.
            Task.Delay(1000).Wait();
        }

        if (classInstanance is not null)
        {
            currentClassInstance = classInstanance;
        }

        if (variable is not null)
        {
            methodVariables.TryAdd(methodName + "." + variable.Name, variable);
        }

        DebugMode.SetLastExecutedLine(currentLine);

        // A null argument leaves the flag as it was. After a breakpoint sets it true, later lines
        // that pass null keep pausing until some call passes false.
        if (hasHitBreakpoint.HasValue && DebugMode.IsDebugging) DebugMode.HasHitBreakpoint = hasHitBreakpoint.Value;

        if (DebugMode.HasHitBreakpoint && DebugMode.IsDebugging)
        {
            TriggerUpdateVariables();

            WaitForStep();
        }
    }

    public static void AddLocalVariable(VariableReadReference variable, [CallerMemberName] string methodName = "")
    {
        if (variable is null) return;
        methodVariables.TryAdd(methodName + "." + variable.Name, variable);
    }

    public static void AddLocalVariables(VariableReadReference[] variables, [CallerMemberName] string methodName = "")
    {
        if (variables is not null)
        {
            foreach (VariableReadReference variable in variables)
            {
                methodVariables.TryAdd(methodName + "." + variable.Name, variable);
            }
        }
    }

    public static void WaitForTermination()
    {
        Task.Delay(500).Wait();
    }

    public static void WaitForStep()
    {
        // A fresh event object is stored in DebugMode.mre for another thread to set. It is
        // disposed once Wait returns.
        using (DebugMode.mre = new())
        {
            DebugMode.mre.Wait();
        }
    }

    public static void TriggerUpdateVariables(bool ignoreClassProperties = false)
    {
        UpdateVariables?.Invoke(null, ignoreClassProperties);
    }

    public static void ClearUpdateVariables()
    {
        UpdateVariables = null;
        lastMethodName = string.Empty;
    }
}

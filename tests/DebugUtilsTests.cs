/*
 * Checks what a DoDebug call records, when it pauses, and what clearing resets, all through the
 * static state in DebugUtils and DebugMode. Parallel runs are turned off because every test reads
 * and writes that one process-wide state.
 */
using CSharpShellCore.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CSharpShellCore.Tests;

public class DebugUtilsTests
{
    [Fact]
    public void DoDebugTracesTheLineMethodAndVariables()
    {
        int count = 3;
        List<string> files = [];
        // Only changes are announced: the second call with one.cs adds nothing, so the list ends
        // as one.cs, then two.cs.
        EventHandler<string> onFileChanged = (_, file) => files.Add(file);
        DebugUtils.CurrentExecutingFileChanged += onFileChanged;
        try
        {
            DebugUtils.DoDebug(1, filePath: "one.cs");
            DebugUtils.DoDebug(2, classInstanance: new("this", () => this), variable: new("count", () => count), filePath: "one.cs");
            // Keys are the calling method's name, a dot and the variable name. This second count
            // registration leaves the first in place, since count still reads 3 below.
            DebugUtils.AddLocalVariable(new("count", () => -1));
            DebugUtils.AddLocalVariables([new("total", () => count * 2)]);
            DebugUtils.DoDebug(3, filePath: "two.cs");
        }
        finally
        {
            DebugUtils.CurrentExecutingFileChanged -= onFileChanged;
        }

        Assert.Equal(3, DebugMode.LastExecutedLine);
        Assert.Equal(nameof(DoDebugTracesTheLineMethodAndVariables), DebugUtils.currentMethod.Name);
        Assert.Same(this, DebugUtils.currentClassInstance.GetValue());
        Assert.Equal(3, DebugUtils.methodVariables["DoDebugTracesTheLineMethodAndVariables.count"].GetValue());
        Assert.Equal(6, DebugUtils.methodVariables["DoDebugTracesTheLineMethodAndVariables.total"].GetValue());
        Assert.Equal(["one.cs", "two.cs"], files);
    }

    [Fact]
    public void BreakpointPausesEachLineUntilTheDebuggerStepsOn()
    {
        int value = 5;
        List<object> read = [];
        // Acts as the debugger: it records the variable as seen in the pause, then frees the pause
        // through the new mre.
        EventHandler<bool> onPaused = (_, _) =>
        {
            read.Add(DebugUtils.methodVariables["BreakpointPausesEachLineUntilTheDebuggerStepsOn.value"].GetValue());
            var released = DebugMode.mre;
            Task.Run(() =>
            {
                SpinWait.SpinUntil(() => DebugMode.mre != released);
                DebugMode.mre.Set();
            });
        };
        DebugMode.IsDebugging = true;
        DebugUtils.UpdateVariables += onPaused;
        try
        {
            // The getter gives -1 unless GettingProperty is set, so reading 5 and then 6 shows
            // that GetValue sets the flag during the read.
            DebugUtils.DoDebug(1, true, variable: new("value", () => DebugMode.GettingProperty ? value : -1));
            value = 6;
            // Null leaves the breakpoint state as it is, so this line pauses too.
            DebugUtils.DoDebug(2);
            // False turns the breakpoint off, so this call does not pause and read ends with two
            // values.
            DebugUtils.DoDebug(3, false);
        }
        finally
        {
            DebugMode.IsDebugging = false;
            DebugUtils.ClearUpdateVariables();
        }

        Assert.Equal([5, 6], read);
    }

    [Fact]
    public void DoDebugRecordsNothingWhileGettingPropertyAndNoBreakpointWhenNotDebugging()
    {
        DebugUtils.DoDebug(1);
        DebugMode.GettingProperty = true;
        // A DoDebug call made while a value is being read records nothing, so the last line stays
        // 1.
        DebugUtils.DoDebug(2);
        DebugMode.GettingProperty = false;
        Assert.Equal(1, DebugMode.LastExecutedLine);

        // With IsDebugging false, even true leaves HasHitBreakpoint false.
        DebugUtils.DoDebug(3, true);
        Assert.False(DebugMode.HasHitBreakpoint);
    }

    [Fact]
    public void ClearUpdateVariablesDropsSubscribersAndLooksUpTheMethodAgain()
    {
        int updates = 0;
        DebugUtils.UpdateVariables += (_, _) => updates++;
        DebugUtils.DoDebug(1);
        // Nulled so that the next DoDebug after clearing has to find the method again.
        DebugUtils.currentMethod = null;

        DebugUtils.ClearUpdateVariables();
        DebugUtils.TriggerUpdateVariables();
        DebugUtils.DoDebug(2);

        // The handler is never reached: DoDebug without debugging does not raise it, and the
        // trigger comes after the clear.
        Assert.Equal(0, updates);
        Assert.Equal(nameof(ClearUpdateVariablesDropsSubscribersAndLooksUpTheMethodAgain), DebugUtils.currentMethod.Name);
    }
}

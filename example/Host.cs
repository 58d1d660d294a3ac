/*
 * Connects the shell's hooks to the terminal and runs the user program's marked method on the main
 * thread. Each debugger pause prints its line and the method's variables and then releases itself,
 * so no one has to step.
 */
using System.Reflection;
using Android.App;
using CSharpShellCore;
using CSharpShellCore.Common;
using Microsoft.Maui.ApplicationModel;

namespace Example;

/// <summary>
/// Plays the host app: hands in the activity, shows toasts, plays the debugger and runs the user
/// method marked [MainOnUiThread] on the main thread.
/// </summary>
public static class Host
{
    public static async Task Main()
    {
        CSharpShellCore.Console.activity = new Activity();
        Toast.showToast = (text, length) => Console.WriteLine($"[toast, length {length}] {text}");

        DebugMode.IsDebugging = true;
        DebugUtils.CurrentExecutingFileChanged += (_, file) => Console.WriteLine($"[debugger] now in {Path.GetFileName(file)}");
        DebugUtils.UpdateVariables += (_, _) =>
        {
            Console.WriteLine($"[debugger] paused at line {DebugMode.LastExecutedLine}");
            foreach (var (key, variable) in DebugUtils.methodVariables)
                Console.WriteLine($"[debugger]   {key} = {variable.GetValue()}");
            // The handler runs before the paused line's own event exists, so a task waits until
            // mre is replaced and then sets the new one rather than the one seen here.
            var released = DebugMode.mre;
            Task.Run(() =>
            {
                SpinWait.SpinUntil(() => DebugMode.mre != released);
                DebugMode.mre.Set();
            });
        };

        // Single throws unless exactly one public method of UserProgram carries the attribute.
        MethodInfo main = typeof(UserProgram).GetMethods().Single(method => method.IsDefined(typeof(MainOnUiThreadAttribute)));
        await MainThread.InvokeOnMainThreadAsync(() => (Task)main.Invoke(null, null));

        Console.WriteLine($"[debugger] last executed line {DebugMode.LastExecutedLine} in {DebugUtils.currentMethod.Name}");
    }
}

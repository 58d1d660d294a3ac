/*
 * Calls the shell library from the main thread: toasts, red error text, assets, embedded resources
 * by dotted and by slash name, the declared permission requests, and a method instrumented for the
 * debugger.
 */
using CSharpShellCore;
using CSharpShellCore.Common;

namespace Example;

/// <summary>
/// A user program as it is written in the shell, with one method instrumented as the shell does it.
/// </summary>
public class UserProgram
{
    [MainOnUiThread]
    public static async Task Main()
    {
        Console.WriteLine($"On the main thread: {Microsoft.Maui.ApplicationModel.MainThread.IsMainThread}");

        Toast.Show("A short notice");
        Toast.MakeText("A long notice", Toast.ToastLength.Long).Show();

        new ErrorWriter().WriteLine("Something went wrong (in red)");

        using (StreamReader reader = new(Resources.GetAsset("greeting.txt")))
            Console.Write(reader.ReadToEnd());
        Console.WriteLine($"greeting.txt has {Resources.GetAssetBytes("greeting.txt").Length} bytes");
        // An absent asset throws, and only its message is printed, so the run goes on.
        try
        {
            Resources.GetAsset("missing.txt");
        }
        catch (Exception ex)
        {
            Console.WriteLine($"missing.txt: {ex.Message}");
        }

        Console.Write(Resources.GetEmbededAsString("Example.Embedded.hello.txt"));
        Console.WriteLine($"hello.txt has {Resources.GetEmbededAsBytes("Example.Embedded.hello.txt").Length} bytes");
        using (StreamReader reader = new(Resources.GetEmbedded("Example/Embedded/hello.txt")))
            Console.Write($"By a slash path: {reader.ReadToEnd()}");

        Console.WriteLine("Requesting the declared permissions:");
        await PermissionsHelper.RequestDeclaredPermissonsAsync();
        Console.WriteLine("Requesting them again:");
        // A second round shows whether permissions granted in the first are asked for again.
        await PermissionsHelper.RequestDeclaredPermissonsAsync();

        Console.WriteLine($"DoubleSum(2, 3) = {DoubleSum(2, 3)}");
    }

    public static int DoubleSum(int a, int b)
    {
        // The lambdas capture the parameters, so the debugger reads their values when it pauses,
        // not when they are registered.
        DebugUtils.AddLocalVariables([new("a", () => a), new("b", () => b)]);
        DebugUtils.DoDebug(1);
        int sum = a + b;
        DebugUtils.AddLocalVariable(new("sum", () => sum));
        // DoDebug(2, true) turns the breakpoint on and DoDebug(3) passes null, which keeps it, so
        // under Host both pause. For DoubleSum(2, 3) the first pause shows sum 5 and the second,
        // after the doubling, shows sum 10.
        DebugUtils.DoDebug(2, true);
        sum *= 2;
        DebugUtils.DoDebug(3);
        return sum;
    }
}

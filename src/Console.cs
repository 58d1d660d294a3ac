using Android.App;

namespace CSharpShellCore;

/// <summary>
/// The shell's console: text goes to the terminal, and activity is the Android activity that the
/// host hands in, null off Android. It is internal, so a user program's Console stays System.Console.
/// </summary>
internal static class Console
{
    internal static Activity activity;

    public static ConsoleColor ForegroundColor
    {
        get => System.Console.ForegroundColor;
        set => System.Console.ForegroundColor = value;
    }

    public static void Write(string msg) => System.Console.Write(msg);

    public static void Write(object obj) => System.Console.Write(obj);

    public static void WriteLine(string msg) => System.Console.WriteLine(msg);

    public static void WriteLine(object obj) => System.Console.WriteLine(obj);
}

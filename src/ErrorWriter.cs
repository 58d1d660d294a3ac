/*
 * Writes strings or objects to the console in red, saving the previous foreground colour
 * beforehand and restoring it after each write.
 */
namespace CSharpShellCore;

public class ErrorWriter
{
    public void Write(string msg)
    {
        ConsoleColor temp = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.Write(msg);

        Console.ForegroundColor = temp;
    }

    /// <summary>
    /// The object overloads let Console choose how to format the value.
    /// </summary>
    public void Write(object obj)
    {
        ConsoleColor temp = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.Write(obj);

        Console.ForegroundColor = temp;
    }

    public void WriteLine(string msg)
    {
        ConsoleColor temp = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.WriteLine(msg);

        Console.ForegroundColor = temp;
    }

    public void WriteLine(object obj)
    {
        ConsoleColor temp = Console.ForegroundColor;
        Console.ForegroundColor = ConsoleColor.Red;
        Console.WriteLine(obj);

        Console.ForegroundColor = temp;
    }
}

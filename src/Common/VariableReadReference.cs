namespace CSharpShellCore.Common;

/// <summary>
/// Made by instrumented user code for one variable, from its name and a function that reads its
/// current value.
/// </summary>
public class VariableReadReference
{
    private readonly Func<object> read;

    public VariableReadReference(string name, Func<object> read)
    {
        Name = name;
        this.read = read;
    }

    public string Name { get; }

    /// <summary>
    /// GettingProperty is set for the time of the read, so that an instrumented getter run by it
    /// returns from DoDebug at once instead of blocking on the paused line.
    /// </summary>
    public object GetValue()
    {
        DebugMode.GettingProperty = true;
        try
        {
            return read();
        }
        finally
        {
            DebugMode.GettingProperty = false;
        }
    }
}

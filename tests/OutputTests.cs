/*
 * Checks that ErrorWriter writes in red and restores the earlier colour, and that toasts reach the
 * host only through showToast.
 */
using System.Text;

namespace CSharpShellCore.Tests;

public class OutputTests
{
    [Fact]
    public void ErrorWriterWritesInRedAndPutsTheColourBack()
    {
        ColourRecorder recorder = new();
        TextWriter earlier = System.Console.Out;
        System.Console.SetOut(recorder);
        // Green is set so the test can see that it comes back after each write.
        System.Console.ForegroundColor = ConsoleColor.Green;
        try
        {
            new ErrorWriter().Write("a");
            new ErrorWriter().WriteLine(1);
            Assert.Equal(ConsoleColor.Green, System.Console.ForegroundColor);
        }
        finally
        {
            System.Console.SetOut(earlier);
            System.Console.ResetColor();
        }

        Assert.Equal("a1" + Environment.NewLine, recorder.text.ToString());
        // The recorder notes the colour at each character, so every character written must have
        // been red.
        Assert.All(recorder.colours, colour => Assert.Equal(ConsoleColor.Red, colour));
    }

    [Fact]
    public void ToastsGoToTheHostOnlyOnceItSetsShowToast()
    {
        List<(string, int)> shown = [];
        Toast.showToast = null;
        // With no showToast set, Show must do nothing and must not throw.
        Toast.Show("unseen");

        Toast.showToast = (text, length) => shown.Add((text, length));
        Toast.Show("short");
        Toast.MakeText("long", Toast.ToastLength.Long).Show();
        Toast.showToast = null;

        // Short arrives as 0 and Long as 1.
        Assert.Equal([("short", 0), ("long", 1)], shown);
    }

    private class ColourRecorder : TextWriter
    {
        public readonly StringBuilder text = new();
        public readonly List<ConsoleColor> colours = [];

        public override Encoding Encoding => Encoding.UTF8;

        public override void Write(char value)
        {
            text.Append(value);
            colours.Add(System.Console.ForegroundColor);
        }
    }
}

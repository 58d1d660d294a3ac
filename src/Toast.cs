/*
 * Holds a message and a length and passes them to showToast, which is set elsewhere in the
 * assembly. The length is passed as an int, 0 for Short and 1 for Long. While showToast is null,
 * Show does nothing.
 */
using Android.App;
using Android.Content;
using Android;

namespace CSharpShellCore;

public class Toast
{
    public enum ToastLength
    { Short, Long }

    internal static Action<string, int> showToast;
    private readonly ToastLength length;
    private readonly string text;

    public static Toast MakeText(string text, ToastLength length = ToastLength.Short) => new(text, length);

    public static void Show(string text, ToastLength length = ToastLength.Short) => new Toast(text, length).Show();

    private Toast(string text, ToastLength length)
    {
        this.text = text;
        this.length = length;
    }

    public void Show() => showToast?.Invoke(text, (int)length);
}

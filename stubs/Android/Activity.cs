using Android.Content.Res;

namespace Android.App;

/// <summary>
/// Stand-in for the Android device's activity: only the assets that the library reads.
/// </summary>
public class Activity
{
    public AssetManager Assets { get; } = new();
}

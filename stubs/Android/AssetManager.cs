namespace Android.Content.Res;

/// <summary>
/// Stand-in for the Android device's asset manager: the app's assets are the files in the
/// assets folder beside the running program.
/// </summary>
public class AssetManager
{
    public Stream Open(string fileName)
    {
        string path = Path.Join(AppContext.BaseDirectory, "assets", fileName);
        if (!File.Exists(path))
            throw new FileNotFoundException("No such asset", fileName);
        return File.OpenRead(path);
    }
}

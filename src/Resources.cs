/*
 * Opens app data from Android assets through Console.activity or from assembly manifest resources,
 * and returns it as streams, strings or bytes. GetAsset falls back to a plain file path, and
 * embedded lookups retry with slashes replaced by dots. Overloads without an assembly parameter
 * use the calling assembly.
 */
using Android.Content;
using System.Reflection;

namespace CSharpShellCore;

public static class Resources
{
    public static Stream GetAsset(string assetPath)
    {
        //try to open asset for android and maui
        try
        {
            //try opening asset like android
            return Console.activity.Assets.Open(assetPath);
        }
        catch (Exception ex)
        {
            // If opening it as a file also fails, the exception from the Android asset attempt is
            // the one thrown.
            try
            {
                //try opening asset like Maui
                return File.OpenRead(assetPath);
            }
            catch
            {
                //Didn't work, throw original exception
                throw ex;
            }
        }
    }

    /// <summary>
    /// Unlike GetAsset, this reads Android assets only and has no file-path fallback.
    /// </summary>
    public static byte[] GetAssetBytes(string assetPath)
    {
        using MemoryStream ms = new();
        using Stream stream = Console.activity.Assets.Open(assetPath);
        stream.CopyTo(ms);
        return ms.ToArray();
    }

    public static Stream GetEmbedded(Assembly assem, string res)
    {
        if (res is null)
            return null;
        try
        {
            var stream = assem.GetManifestResourceStream(res);
            // For example, "Images/logo.png" is retried as "Images.logo.png"; if that name is also
            // missing, the result is null.
            return stream ?? assem.GetManifestResourceStream(res.Replace("/", "."));
        }
        catch
        {
            return assem.GetManifestResourceStream(res.Replace("/", "."));
        }
    }

    public static Stream GetEmbedded(string res)
    {
        // GetCallingAssembly here returns the assembly whose code called this overload.
        return GetEmbedded(Assembly.GetCallingAssembly(), res);
    }

    public static string GetEmbeddedAsString(Assembly assem, string res)
    {
        using StreamReader sr = new(GetEmbedded(assem, res));
        // When the resource is not found, GetEmbedded returns null, and building the reader above
        // throws.
        return sr.ReadToEnd();
    }

    public static string GetEmbededAsString(string res)
    {
        return GetEmbeddedAsString(Assembly.GetCallingAssembly(), res);
    }

    public static byte[] GetEmbededAsBytes(Assembly assem, string res)
    {
        using MemoryStream ms = new();
        // A missing resource makes GetEmbedded return null, and the copy then throws.
        using Stream stream = GetEmbedded(assem, res);
        stream.CopyTo(ms);
        return ms.ToArray();
    }

    public static byte[] GetEmbededAsBytes(string res)
    {
        return GetEmbededAsBytes(Assembly.GetCallingAssembly(), res);
    }
}

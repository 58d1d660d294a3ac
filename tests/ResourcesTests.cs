/*
 * Reads assets through the activity's asset manager, falling back to a file by the same path. It
 * also reads embedded resources of the calling assembly by dotted or slash name.
 */
using Android.App;

namespace CSharpShellCore.Tests;

public class ResourcesTests
{
    [Fact]
    public void AssetsAreReadThroughTheActivity()
    {
        Console.activity = new Activity();
        using StreamReader reader = new(Resources.GetAsset("note.txt"));

        Assert.Equal("note", reader.ReadToEnd());
        Assert.Equal("note"u8.ToArray(), Resources.GetAssetBytes("note.txt"));
    }

    [Fact]
    public void GetAssetTriesTheAssetThenThePathThenThrowsTheFirstError()
    {
        string earlier = Directory.GetCurrentDirectory();
        // The temporary folder becomes the working directory, so a plain name also names a file
        // there.
        Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);
        File.WriteAllText("note.txt", "file");
        File.WriteAllText("only-file.txt", "only file");
        try
        {
            Console.activity = new Activity();
            using StreamReader asset = new(Resources.GetAsset("note.txt"));
            using StreamReader file = new(Resources.GetAsset("only-file.txt"));
            // The asset wins over the file of the same name, and only-file.txt, which has no
            // asset, comes from the file.
            Assert.Equal("note", asset.ReadToEnd());
            Assert.Equal("only file", file.ReadToEnd());

            Console.activity = null;
            // With no activity, a missing name throws the NullReferenceException from the asset
            // step rather than a file error.
            Assert.Throws<NullReferenceException>(() => Resources.GetAsset("missing.txt"));
        }
        finally
        {
            Directory.SetCurrentDirectory(earlier);
        }
    }

    [Fact]
    public void EmbeddedResourcesAreReadFromTheCallingAssembly()
    {
        Assert.Equal("note", Resources.GetEmbededAsString("CSharpShellCore.Tests.assets.note.txt"));
        Assert.Equal("note", Resources.GetEmbeddedAsString(typeof(ResourcesTests).Assembly, "CSharpShellCore.Tests/assets/note.txt"));
        Assert.Equal("note"u8.ToArray(), Resources.GetEmbededAsBytes("CSharpShellCore.Tests/assets/note.txt"));
        // A null name gives null rather than throwing.
        Assert.Null(Resources.GetEmbedded(null));
    }
}

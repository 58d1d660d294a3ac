/*
 * Grants each request at once after printing a prompt, where MAUI shows the system dialog, which
 * the user may refuse. It also reads the declared permissions from an AndroidManifest.xml file
 * beside the program.
 */
using System.Xml.Linq;

namespace Microsoft.Maui.ApplicationModel;

/// <summary>
/// Stand-in for MAUI's Android permissions: the app's manifest is the AndroidManifest.xml beside
/// the running program, and the stand-in device grants each request and remembers it.
/// </summary>
public static class Permissions
{
    private static readonly HashSet<string> declared = XDocument
        .Load(Path.Join(AppContext.BaseDirectory, "AndroidManifest.xml"))
        .Descendants("uses-permission")
        .Select(x => (string)x.Attribute(XName.Get("name", "http://schemas.android.com/apk/res/android")))
        .ToHashSet();

    private static readonly HashSet<Type> granted = [];

    public static bool IsDeclaredInManifest(string permission) => declared.Contains(permission);

    public abstract class BasePermission
    {
        public Task<PermissionStatus> CheckStatusAsync() =>
            Task.FromResult(granted.Contains(GetType()) ? PermissionStatus.Granted : PermissionStatus.Denied);

        public Task<PermissionStatus> RequestAsync()
        {
            Console.WriteLine($"Allow {GetType().Name}? Allowed.");
            granted.Add(GetType());
            return Task.FromResult(PermissionStatus.Granted);
        }
    }

    public class CalendarRead : BasePermission
    {
    }

    public class CalendarWrite : BasePermission
    {
    }

    public class Camera : BasePermission
    {
    }

    public class ContactsRead : BasePermission
    {
    }

    public class ContactsWrite : BasePermission
    {
    }

    public class LocationWhenInUse : BasePermission
    {
    }

    public class Media : BasePermission
    {
    }

    public class Microphone : BasePermission
    {
    }

    public class Phone : BasePermission
    {
    }

    public class Sensors : BasePermission
    {
    }

    public class Sms : BasePermission
    {
    }

    public class Speech : BasePermission
    {
    }

    public class StorageWrite : BasePermission
    {
    }
}

public enum PermissionStatus
{ Denied, Granted }

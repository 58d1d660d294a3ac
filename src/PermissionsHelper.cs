/*
 * Finds which Android manifest permissions the app declares and maps them onto MAUI permission
 * groups. It then checks each group and requests any that are not granted, one at a time.
 * Reflection reads every public static field of Android.Manifest.Permission as a permission string
 * and keeps those declared in the manifest. When no group matches, nothing is checked or
 * requested.
 */
using Microsoft.Maui.ApplicationModel;
using static Microsoft.Maui.ApplicationModel.Permissions;

namespace CSharpShellCore;

public static class PermissionsHelper
{
    public static async Task RequestDeclaredPermissonsAsync()
    {
        // Where is deferred, so every IsRequestDeclared call re-runs the reflection and the
        // manifest checks.
        var declaredPermissions = typeof(Android.Manifest.Permission)
            .GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
            .Select(x => (string)x.GetValue(null))
            .Where(x => Permissions.IsDeclaredInManifest(x));

        // Returns true if any one of the given permissions is declared. For example, declaring
        // only AccessCoarseLocation is enough to add LocationWhenInUse.
        bool IsRequestDeclared(params string[] permissions)
        {
            foreach (var perm in declaredPermissions)
                if (permissions.Contains(perm))
                    return true;
            return false;
        }

        var requests = new List<BasePermission>();

        if (IsRequestDeclared(Android.Manifest.Permission.ReadCalendar))
            requests.Add(new CalendarRead());

        if (IsRequestDeclared(Android.Manifest.Permission.WriteCalendar))
            requests.Add(new CalendarWrite());

        if (IsRequestDeclared(Android.Manifest.Permission.Camera))
            requests.Add(new Camera());

        if (IsRequestDeclared(Android.Manifest.Permission.ReadContacts))
            requests.Add(new ContactsRead());

        if (IsRequestDeclared(Android.Manifest.Permission.WriteContacts))
            requests.Add(new ContactsWrite());

        if (IsRequestDeclared(Android.Manifest.Permission.AccessCoarseLocation, Android.Manifest.Permission.AccessFineLocation))
            requests.Add(new LocationWhenInUse());
        
        if (IsRequestDeclared(Android.Manifest.Permission.MediaContentControl))
            requests.Add(new Media());

        // RecordAudio also appears in the Speech check below, so declaring it alone queues both
        // Microphone and Speech.
        if (IsRequestDeclared(Android.Manifest.Permission.RecordAudio))
            requests.Add(new Microphone());

        if (IsRequestDeclared(
            Android.Manifest.Permission.CallPhone,
            Android.Manifest.Permission.ReadPhoneNumbers,
            Android.Manifest.Permission.ReadProfile,
            Android.Manifest.Permission.AnswerPhoneCalls,
            Android.Manifest.Permission.GetAccounts,
            Android.Manifest.Permission.GetAccountsPrivileged,
            Android.Manifest.Permission.ManageAccounts))
            requests.Add(new Phone());

        if (IsRequestDeclared(Android.Manifest.Permission.BodySensors))
            requests.Add(new Sensors());

        if (IsRequestDeclared(
            Android.Manifest.Permission.BroadcastSms,
            Android.Manifest.Permission.ReadSms,
            Android.Manifest.Permission.ReceiveSms,
            Android.Manifest.Permission.SendSms,
            Android.Manifest.Permission.WriteSms))
            requests.Add(new Sms());

        if (IsRequestDeclared(Android.Manifest.Permission.RecordAudio, Android.Manifest.Permission.CaptureAudioOutput))
            requests.Add(new Speech());

        if (IsRequestDeclared(Android.Manifest.Permission.ReadExternalStorage, Android.Manifest.Permission.WriteExternalStorage))
            requests.Add(new StorageWrite());

        if (requests.Count > 0)
        {
            // Both branches run the same loop on the main thread. The second branch reaches it
            // through InvokeOnMainThreadAsync and awaits it to completion.
            if (MainThread.IsMainThread)
            {
                foreach (var req in requests)
                {
                    // Checking first means groups that are already granted cause no request. The
                    // result of RequestAsync is not read, and each request is awaited before the
                    // next begins.
                    var status = await req.CheckStatusAsync();
                    if (status != PermissionStatus.Granted)
                        await req.RequestAsync();
                }
            }
            else
            {
                await MainThread.InvokeOnMainThreadAsync(async () =>
                {
                    foreach (var req in requests)
                    {
                        var status = await req.CheckStatusAsync();
                        if (status != PermissionStatus.Granted)
                            await req.RequestAsync();
                    }
                });
            }
        }
    }
}

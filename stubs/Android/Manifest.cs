/*
 * Holds a subset of the Android permission names as constants, with the same string values that
 * Android uses.
 */
namespace Android;

/// <summary>
/// Stand-in for the Android device's Manifest: only the permission names that the library asks for.
/// </summary>
public class Manifest
{
    public class Permission
    {
        public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
        public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        public const string AnswerPhoneCalls = "android.permission.ANSWER_PHONE_CALLS";
        public const string BodySensors = "android.permission.BODY_SENSORS";
        public const string BroadcastSms = "android.permission.BROADCAST_SMS";
        public const string CallPhone = "android.permission.CALL_PHONE";
        public const string Camera = "android.permission.CAMERA";
        public const string CaptureAudioOutput = "android.permission.CAPTURE_AUDIO_OUTPUT";
        public const string GetAccounts = "android.permission.GET_ACCOUNTS";
        public const string GetAccountsPrivileged = "android.permission.GET_ACCOUNTS_PRIVILEGED";
        public const string ManageAccounts = "android.permission.MANAGE_ACCOUNTS";
        public const string MediaContentControl = "android.permission.MEDIA_CONTENT_CONTROL";
        public const string ReadCalendar = "android.permission.READ_CALENDAR";
        public const string ReadContacts = "android.permission.READ_CONTACTS";
        public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
        public const string ReadPhoneNumbers = "android.permission.READ_PHONE_NUMBERS";
        public const string ReadProfile = "android.permission.READ_PROFILE";
        public const string ReadSms = "android.permission.READ_SMS";
        public const string ReceiveSms = "android.permission.RECEIVE_SMS";
        public const string RecordAudio = "android.permission.RECORD_AUDIO";
        public const string SendSms = "android.permission.SEND_SMS";
        public const string WriteCalendar = "android.permission.WRITE_CALENDAR";
        public const string WriteContacts = "android.permission.WRITE_CONTACTS";
        public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        public const string WriteSms = "android.permission.WRITE_SMS";
    }
}

// Stands in for the smaller parts of Mono.Android the libraries call: Android.Net (a Wi-Fi connection is up, Uri;
// Android.Net.Wifi: the access point the device is on), Android.Locations (the device's position, when one is set),
// Android.Nfc (no NFC adapter),
// Android.Telephony and Android.Provider.Settings (device identity), Android.Webkit.MimeTypeMap, Android.Media
// (player/recorder keep their state; no sound), Android.Bluetooth (the adapter, on, and its paired devices), Android.Manifest and Android.Animation,
// Android.Provider.MediaStore (pictures read from the file their address names).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Android.StandIn;

namespace Android.Net
{
    /// <summary>A content/file/http address.</summary>
    public partial class Uri : Java.Lang.Object
    {
        readonly string value;
        Uri(string value) { this.value = value; }
        public static Uri Parse(string uriString) => new Uri(uriString);
        public static Uri FromFile(Java.IO.File file) => new Uri("file://" + file.AbsolutePath);
        public static Uri FromParts(string scheme, string ssp, string fragment) => new Uri(scheme + ":" + ssp + (fragment != null ? "#" + fragment : ""));
        public string Scheme => value.Contains(':') ? value.Substring(0, value.IndexOf(':')) : null;
        public string Path => System.Uri.TryCreate(value, UriKind.Absolute, out var u) ? u.AbsolutePath : value;
        public override string ToString() => value;
    }

    public enum TransportType { Cellular = 0, Wifi = 1, Bluetooth = 2, Ethernet = 3 }

    public partial class Network : Java.Lang.Object { }

    public partial class NetworkInfo : Java.Lang.Object { public bool IsConnected => true; }

    public partial class NetworkCapabilities : Java.Lang.Object
    {
        public bool HasTransport(TransportType transportType) => transportType == TransportType.Wifi;
    }

    public partial class NetworkRequest : Java.Lang.Object
    {
        public partial class Builder : Java.Lang.Object
        {
            /// <summary>
            /// The transport is ignored. A callback registered for any transport is still told that
            /// Wi-Fi is available.
            /// </summary>
            public Builder AddTransportType(TransportType t) => this;
            public NetworkRequest Build() => new NetworkRequest();
        }
    }

    /// <summary>The device is on Wi-Fi; registered callbacks hear that the network is available.</summary>
    public partial class ConnectivityManager : Java.Lang.Object
    {
        static readonly Network wifi = new Network();
        public Network ActiveNetwork => wifi;
        public NetworkInfo ActiveNetworkInfo => new NetworkInfo();
        public NetworkCapabilities GetNetworkCapabilities(Network network) => network == null ? null : new NetworkCapabilities();
        public void RegisterNetworkCallback(NetworkRequest request, NetworkCallback callback) => MainThread.Post(() => callback.OnAvailable(wifi));
        public void UnregisterNetworkCallback(NetworkCallback callback) { }
        public partial class NetworkCallback : Java.Lang.Object
        {
            public virtual void OnAvailable(Network network) { }
            public virtual void OnLost(Network network) { }
            public virtual void OnUnavailable() { }
        }
    }
}

namespace Android.Net.Wifi
{
    /// <summary>The Wi-Fi service: ConnectionInfo is the access point the device is on (Current; the host or a test sets it).</summary>
    public partial class WifiManager : Java.Lang.Object
    {
        /// <summary>As on Android when the app may not see the access point: unknown name, zero address.</summary>
        public static WifiInfo Current { get; set; } = new WifiInfo();
        public WifiInfo ConnectionInfo => Current;
    }

    public partial class WifiInfo : Java.Lang.Object
    {
        public string SSID { get; set; } = "<unknown ssid>";
        public string BSSID { get; set; } = "02:00:00:00:00:00";
        public int NetworkId { get; set; } = -1;
    }
}

namespace Android.Locations
{
    public partial class Location : Java.Lang.Object
    {
        public Location(string provider) { Provider = provider; }
        public string Provider { get; }
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public bool IsFromMockProvider { get; set; }
    }

    /// <summary>The location service: the device's position is Current (the host or a test sets it); a provider is on while there is one.</summary>
    public partial class LocationManager : Java.Lang.Object
    {
        public const string GpsProvider = "gps", NetworkProvider = "network";
        public static Location Current { get; set; }
        public bool IsProviderEnabled(string provider) => Current != null;
        public Location GetLastKnownLocation(string provider) => Current;
    }
}

namespace Android.Nfc
{
    /// <summary>No NFC hardware: GetDefaultAdapter is null, as on a device without it.</summary>
    public partial class NfcAdapter : Java.Lang.Object
    {
        public const string ActionNdefDiscovered = "android.nfc.action.NDEF_DISCOVERED", ActionTagDiscovered = "android.nfc.action.TAG_DISCOVERED",
            ActionAdapterStateChanged = "android.nfc.action.ADAPTER_STATE_CHANGED", ActionTransactionDetected = "android.nfc.action.TRANSACTION_DETECTED",
            ExtraNdefMessages = "android.nfc.extra.NDEF_MESSAGES", ExtraTag = "android.nfc.extra.TAG";
        public static NfcAdapter GetDefaultAdapter(Android.Content.Context context) => null;
        public void EnableForegroundDispatch(Android.App.Activity activity, Android.App.PendingIntent intent, Android.Content.IntentFilter[] filters, string[][] techLists) { }
    }

    public partial class Tag : Java.Lang.Object
    {
        readonly byte[] id;
        public Tag(byte[] id) { this.id = id; }
        public byte[] GetId() => id;
    }

    public partial class NdefRecord : Java.Lang.Object
    {
        public const short TnfWellKnown = 1;
        readonly byte[] payload;
        public NdefRecord(short tnf, byte[] type, byte[] id, byte[] payload) { Tnf = tnf; this.payload = payload; }
        public short Tnf { get; }
        public byte[] GetPayload() => payload;
    }

    public partial class NdefMessage : Java.Lang.Object
    {
        readonly NdefRecord[] records;
        public NdefMessage(NdefRecord[] records) { this.records = records; }
        public NdefRecord[] GetRecords() => records;
    }
}

namespace Android.Telephony
{
    /// <summary>The phone service: as on Android 10+, an ordinary app may not read the IMEI or device id.</summary>
    public partial class TelephonyManager : Java.Lang.Object
    {
        public string Imei => throw new Java.Lang.SecurityException("getImei: The user does not meet the requirements to access device identifiers.");
        public string DeviceId => throw new Java.Lang.SecurityException("getDeviceId: The user does not meet the requirements to access device identifiers.");
        public string Line1Number => "";
    }
}

namespace Java.Lang
{
    public partial class SecurityException : Exception { public SecurityException(string message) : base(message) { } }
}

namespace Android.Provider
{
    public static partial class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS", ActionLocationSourceSettings = "android.settings.LOCATION_SOURCE_SETTINGS";
        public static partial class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>The device's settings; ANDROID_ID is made once per app data folder.</summary>
            public static string GetString(Android.Content.ContentResolver resolver, string name)
            {
                if (name != AndroidId) return null;
                var file = System.IO.Path.Combine(AppData.Root, "android_id");
                if (!File.Exists(file)) File.WriteAllText(file, Guid.NewGuid().ToString("N").Substring(0, 16));
                return File.ReadAllText(file);
            }
        }
    }
}

namespace Android.Provider
{
    /// <summary>The media store: the camera action; a picture is read through the content resolver from its address.</summary>
    public static partial class MediaStore
    {
        public const string ActionImageCapture = "android.media.action.IMAGE_CAPTURE", ExtraOutput = "output";
        public static partial class MediaColumns
        {
            public const string Data = "_data";
        }
        public static partial class Images
        {
            public static partial class Media
            {
                public static Android.Net.Uri ExternalContentUri { get; } = Android.Net.Uri.Parse("content://media/external/images/media");
                public static Android.Graphics.Bitmap GetBitmap(Android.Content.ContentResolver cr, Android.Net.Uri url) =>
                    Android.Graphics.BitmapFactory.DecodeContent(cr, url) ?? throw new FileNotFoundException("No content provider: " + url);
            }
        }
    }
}

namespace Android.Webkit
{
    public partial class MimeTypeMap : Java.Lang.Object
    {
        public static MimeTypeMap Singleton { get; } = new MimeTypeMap();
        static readonly Dictionary<string, string> types = new Dictionary<string, string>
        {
            ["pdf"] = "application/pdf", ["png"] = "image/png", ["jpg"] = "image/jpeg", ["jpeg"] = "image/jpeg", ["gif"] = "image/gif",
            ["txt"] = "text/plain", ["html"] = "text/html", ["mp4"] = "video/mp4", ["aac"] = "audio/aac", ["mp3"] = "audio/mpeg",
            ["doc"] = "application/msword", ["docx"] = "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            ["xls"] = "application/vnd.ms-excel", ["xlsx"] = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet",
        };
        public static string GetFileExtensionFromUrl(string url)
        {
            var path = (url ?? "").Split('?', '#')[0];
            int slash = path.LastIndexOf('/'), dot = path.LastIndexOf('.');
            return dot > slash ? path.Substring(dot + 1) : "";
        }
        /// <summary>
        /// Only the extensions listed above are known, and any other gives null. Android knows many
        /// more types.
        /// </summary>
        public string GetMimeTypeFromExtension(string extension) => extension != null && types.TryGetValue(extension.ToLowerInvariant(), out var t) ? t : null;
    }
}

namespace Android.Media
{
    public enum AudioSource { Default = 0, Mic = 1 }
    public enum OutputFormat { Default = 0, ThreeGpp = 1, Mpeg4 = 2, AacAdts = 6 }
    public enum AudioEncoder { Default = 0, AmrNb = 1, Aac = 3 }
    public enum AudioContentType { Unknown = 0, Speech = 1, Music = 2 }

    public partial class AudioAttributes : Java.Lang.Object
    {
        public AudioContentType ContentType { get; private set; }
        public partial class Builder : Java.Lang.Object
        {
            readonly AudioAttributes a = new AudioAttributes();
            public Builder SetContentType(AudioContentType t) { a.ContentType = t; return this; }
            public AudioAttributes Build() => a;
        }
    }

    /// <summary>A player: keeps its source, position and playing state (no sound is made).</summary>
    public partial class MediaPlayer : Java.Lang.Object
    {
        string source;
        bool prepared;
        public bool Looping { get; set; }
        public bool IsPlaying { get; private set; }
        public int CurrentPosition { get; private set; }
        public int Duration { get; private set; }
        public void SetAudioAttributes(AudioAttributes attributes) { }
        public void SetDataSource(string path) => source = path;
        public void SetDataSource(Android.Content.Context context, Android.Net.Uri uri) => source = uri.ToString();
        public void Prepare()
        {
            if (source == null) throw new Java.Lang.IllegalStateException();
            prepared = true;
            // The duration assumes 64 kbit/s, that is 8 bytes per millisecond. For example, 8000
            // bytes give 1000 ms. A missing file gives 0, so SeekTo always lands on 0.
            Duration = File.Exists(source) ? (int)(new FileInfo(source).Length * 8 / 64) : 0;
        }
        public void SetVolume(float left, float right) { }
        public void Start() { if (!prepared) throw new Java.Lang.IllegalStateException(); IsPlaying = true; }
        public void Pause() => IsPlaying = false;
        public void Stop() { IsPlaying = false; prepared = false; CurrentPosition = 0; }
        public void SeekTo(int msec) => CurrentPosition = Math.Clamp(msec, 0, Duration);
        public void Reset() { Stop(); source = null; }
        public void Release() { Stop(); source = null; }
        /// <summary>
        /// Completion is never raised and CurrentPosition never advances while playing. Android
        /// raises completion when playback ends.
        /// </summary>
        public event EventHandler Completion;
    }

    /// <summary>A recorder with no microphone: it records silence, its output file holding the recorded time at 64 kbit/s (as the player reads it).</summary>
    public partial class MediaRecorder : Java.Lang.Object
    {
        string output;
        public bool IsRecording { get; private set; }
        public void SetAudioSource(AudioSource source) { }
        public void SetOutputFormat(OutputFormat format) { }
        public void SetOutputFile(string path) => output = path;
        public void SetAudioEncoder(AudioEncoder encoder) { }
        public void SetAudioEncodingBitRate(int bitRate) { }
        public void SetAudioSamplingRate(int rate) { }
        public void Prepare() { if (output == null) throw new Java.Lang.IllegalStateException(); }
        long started;
        public void Start() { File.WriteAllBytes(output, new byte[0]); started = Environment.TickCount64; IsRecording = true; }
        public void Stop()
        {
            // 8 bytes are written per elapsed millisecond so that the player reads the same time
            // back. For example, 1500 ms gives 12000 bytes, which reads back as 1500 ms. A Stop
            // without a Start writes nothing.
            if (IsRecording) File.WriteAllBytes(output, new byte[(Environment.TickCount64 - started) * 8]);
            IsRecording = false;
        }
        public void Reset() { IsRecording = false; output = null; }
        public void Release() => Reset();
    }
}

namespace Java.Lang
{
    public partial class IllegalStateException : Exception { public IllegalStateException() { } public IllegalStateException(string m) : base(m) { } }
}

namespace Android.Bluetooth
{
    /// <summary>The phone's Bluetooth, switched on, and the devices paired with it (none until Pair, as in the phone's settings).</summary>
    public partial class BluetoothAdapter : Java.Lang.Object
    {
        public const string ActionRequestEnable = "android.bluetooth.adapter.action.REQUEST_ENABLE";
        static readonly List<BluetoothDevice> paired = new List<BluetoothDevice>();
        public static BluetoothAdapter DefaultAdapter { get; } = new BluetoothAdapter();
        public bool IsEnabled => true;
        public ICollection<BluetoothDevice> BondedDevices { get { lock (paired) return paired.ToList(); } }
        /// <summary>Pairs the phone with a device (a device of the same address is replaced).</summary>
        public static void Pair(string address, string name)
        {
            lock (paired) { paired.RemoveAll(d => d.Address == address); paired.Add(new BluetoothDevice { Address = address, Name = name }); }
        }
    }

    public partial class BluetoothDevice : Java.Lang.Object
    {
        public string Address { get; internal set; }
        public string Name { get; internal set; }
    }
}

namespace Android
{
    public static partial class Manifest
    {
        public static partial class Permission
        {
            public const string Camera = "android.permission.CAMERA", RecordAudio = "android.permission.RECORD_AUDIO",
                ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE", WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE",
                ReadPhoneState = "android.permission.READ_PHONE_STATE", Internet = "android.permission.INTERNET", AccessNetworkState = "android.permission.ACCESS_NETWORK_STATE",
                AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION", AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
        }
    }
}

namespace Android.Animation
{
    public enum ValueAnimatorRepeatMode { Restart = 1, Reverse = 2 }

    public partial class ValueAnimator : Java.Lang.Object
    {
        public const int Infinite = -1;
    }

    /// <summary>An animation of one property: its end value is set when it starts (no frames).</summary>
    public partial class ObjectAnimator : Java.Lang.Object
    {
        object target; string property; float[] values;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values) => new ObjectAnimator { target = target, property = propertyName, values = values };
        public ObjectAnimator SetDuration(long duration) { Duration = duration; return this; }
        public long Duration { get; private set; }
        public int RepeatCount { get; set; }
        public ValueAnimatorRepeatMode RepeatMode { get; set; }
        public void SetInterpolator(Java.Lang.Object interpolator) { }
        public bool IsRunning { get; private set; }
        public void Start() => IsRunning = true;
        public void Cancel() => IsRunning = false;
        public void End() => IsRunning = false;
    }
}

// Namespaces the libraries import and use nothing from.
namespace Android.OS.Storage { partial class StorageNamespace { } }
namespace Android.Hardware.Usb { partial class UsbNamespace { } }
namespace Android.Icu.Util { partial class IcuNamespace { } }
namespace Android.Text.Format { partial class FormatNamespace { } }
namespace Android.Nfc.Tech { partial class TechNamespace { } }
namespace Android.App.Assist { partial class AssistNamespace { } }
namespace Android.Hardware.Fingerprints { partial class FingerprintsNamespace { } }
namespace AndroidX.AppCompat.App { partial class AppCompatNamespace { } }

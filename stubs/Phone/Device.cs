// Stand-in for the phone's device services, installed into MAUI Essentials: DeviceInfo (set from
// VELVERO_PHONE_MANUFACTURER / _MODEL / _VERSION), Connectivity, Preferences, FileSystem (a folder of this
// phone's own), MediaPicker (the file given by `photo`), Browser, Launcher, PhoneDialer, Share and Clipboard
// (each shows what it was asked as a screen line) and Geolocation (the place given by `location`).
using CommunityToolkit.Maui.Headless;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace PhoneStandIn;

sealed class Device(string folder, Action<string> show)
    : IDeviceInfo, IConnectivity, IPreferences, IFileSystem, IMediaPicker, IBrowser, ILauncher, IPhoneDialer, IShare, IClipboard, IGeolocation
{
    static string Setting(string name) => Environment.GetEnvironmentVariable("VELVERO_PHONE_" + name);

    public string Manufacturer { get; set; } = Setting("MANUFACTURER") ?? "Generic";
    public string Model { get; set; } = Setting("MODEL") ?? "Phone";
    public Version Version { get; set; } = ParseVersion(Setting("VERSION") ?? "14");
    public string Name => Model;
    public string VersionString => Version.ToString();
    /// <summary>
    /// Fixed here: always Android, a phone and a virtual device, where MAUI reports the real
    /// device's values.
    /// </summary>
    public DevicePlatform Platform => DevicePlatform.Android;
    public DeviceIdiom Idiom => DeviceIdiom.Phone;
    public DeviceType DeviceType => DeviceType.Virtual;

    public static Version ParseVersion(string text) => Version.Parse(text.Contains('.') ? text : text + ".0");

    bool internet = true;
    public bool Internet
    {
        get => internet;
        set
        {
            if (internet == value) return;
            internet = value;
            ConnectivityChanged?.Invoke(this, new ConnectivityChangedEventArgs(NetworkAccess, ConnectionProfiles));
        }
    }
    /// <summary>
    /// Only Internet or None, with a WiFi profile when on; the platform can also report Local,
    /// ConstrainedInternet or Unknown.
    /// </summary>
    public NetworkAccess NetworkAccess => internet ? NetworkAccess.Internet : NetworkAccess.None;
    public IEnumerable<ConnectionProfile> ConnectionProfiles => internet ? [ConnectionProfile.WiFi] : [];
    public event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

    /// <summary>
    /// Kept in memory under sharedName/key and of any type, where MAUI persists preferences to
    /// platform storage and throws NotSupportedException for unsupported types.
    /// </summary>
    readonly Dictionary<string, object> preferences = [];
    public bool ContainsKey(string key, string sharedName) => preferences.ContainsKey(sharedName + "/" + key);
    public void Remove(string key, string sharedName) => preferences.Remove(sharedName + "/" + key);
    public void Clear(string sharedName)
    {
        foreach (var key in preferences.Keys.Where(k => k.StartsWith(sharedName + "/")).ToList()) preferences.Remove(key);
    }
    public void Set<T>(string key, T value, string sharedName)
    {
        if (value == null) Remove(key, sharedName);
        else preferences[sharedName + "/" + key] = value;
    }
    public T Get<T>(string key, T defaultValue, string sharedName) =>
        preferences.TryGetValue(sharedName + "/" + key, out var value) ? value is T t ? t : (T)Convert.ChangeType(value, typeof(T)) : defaultValue;

    public string CacheDirectory => Directory.CreateDirectory(Path.Combine(folder, "cache")).FullName;
    public string AppDataDirectory => Directory.CreateDirectory(Path.Combine(folder, "data")).FullName;
    public Task<Stream> OpenAppPackageFileAsync(string filename) =>
        Task.FromResult<Stream>(File.OpenRead(Path.Combine(AppContext.BaseDirectory, filename)));
    public Task<bool> AppPackageFileExistsAsync(string filename) =>
        Task.FromResult(File.Exists(Path.Combine(AppContext.BaseDirectory, filename)));

    /// <summary>The file the camera or gallery gives next (the `photo` command); null: the user cancels.</summary>
    public string Photo { get; set; }
    public bool IsCaptureSupported => true;
    public Task<FileResult> PickPhotoAsync(MediaPickerOptions options) => Task.FromResult(TakePhoto("gallery"));
    public Task<FileResult> CapturePhotoAsync(MediaPickerOptions options) => Task.FromResult(TakePhoto("camera"));
    FileResult TakePhoto(string from)
    {
        show($"[{from}] {Photo ?? "cancelled"}");
        return Photo == null ? null : new PhotoFile(Photo);
    }
    /// <summary>
    /// These throw here, whereas MAUI's MediaPicker supports picking and capturing video.
    /// </summary>
    public Task<List<FileResult>> PickPhotosAsync(MediaPickerOptions options) => throw new NotSupportedException();
    public Task<FileResult> PickVideoAsync(MediaPickerOptions options) => throw new NotSupportedException();
    public Task<List<FileResult>> PickVideosAsync(MediaPickerOptions options) => throw new NotSupportedException();
    public Task<FileResult> CaptureVideoAsync(MediaPickerOptions options) => throw new NotSupportedException();

    public Task<bool> OpenAsync(Uri uri, BrowserLaunchOptions options)
    {
        show($"[browser] {uri}");
        return Task.FromResult(true);
    }

    /// <summary>Hands the address to the app that opens it, as the phone does for mailto: or tel:.</summary>
    public Task<bool> OpenAsync(Uri uri)
    {
        show($"[launcher] {uri}");
        return Task.FromResult(true);
    }
    /// <summary>
    /// Always true here, and nothing is launched; the platform Launcher checks for an app that
    /// handles the address.
    /// </summary>
    public Task<bool> CanOpenAsync(Uri uri) => Task.FromResult(true);
    public Task<bool> TryOpenAsync(Uri uri) => OpenAsync(uri);
    public Task<bool> OpenAsync(OpenFileRequest request) => throw new NotSupportedException();

    public bool IsSupported => true;
    public void Open(string number) => show($"[dialer] {number}");

    public Task RequestAsync(ShareTextRequest request) => Shared($"{request.Title}: {request.Text} {request.Uri}");
    public Task RequestAsync(ShareFileRequest request) => Shared($"{request.Title}: {request.File?.FullPath}");
    public Task RequestAsync(ShareMultipleFilesRequest request) =>
        Shared($"{request.Title}: {string.Join(", ", request.Files.Select(f => f.FullPath))}");
    Task Shared(string what)
    {
        show($"[share] {what}");
        return Task.CompletedTask;
    }

    string clipboard;
    public bool HasText => clipboard != null;
    public Task<string> GetTextAsync() => Task.FromResult(clipboard);
    public Task SetTextAsync(string text)
    {
        clipboard = text;
        show($"[clipboard] {text}");
        ClipboardContentChanged?.Invoke(this, EventArgs.Empty);
        return Task.CompletedTask;
    }
    public event EventHandler<EventArgs> ClipboardContentChanged;

    /// <summary>Where the phone is (the `location` command); null: it has no fix.</summary>
    public Location Location { get; set; }
    public Task<Location> GetLastKnownLocationAsync() => Task.FromResult(Location);
    public Task<Location> GetLocationAsync(GeolocationRequest request, CancellationToken cancelToken) => Task.FromResult(Location);
    public bool IsListeningForeground => false;
    public bool IsEnabled => true;
    /// <summary>
    /// Handlers are dropped and foreground listening throws here, so only the two fetch methods
    /// give the set Location.
    /// </summary>
    public event EventHandler<GeolocationLocationChangedEventArgs> LocationChanged { add { } remove { } }
    public event EventHandler<GeolocationListeningFailedEventArgs> ListeningFailed { add { } remove { } }
    public Task<bool> StartListeningForegroundAsync(GeolocationListeningRequest request) => throw new NotSupportedException();
    public void StopListeningForeground() { }
}

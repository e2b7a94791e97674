// Not part of the toolkit: the Phone stand-in's (stubs/Phone) way into MAUI internals, which MAUI grants to
// this assembly name. It installs the phone's device services into Essentials, makes the phone's UI thread
// Essentials' main thread, and taps a TapGestureRecognizer as a touch would.
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.ApplicationModel.DataTransfer;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Media;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;

namespace CommunityToolkit.Maui.Headless;

public static class PhoneHooks
{
    /// <summary>Installs one object as every device service it implements.</summary>
    public static void InstallDevice(object device)
    {
        if (device is IDeviceInfo info) DeviceInfo.SetCurrent(info);
        if (device is IConnectivity net) Connectivity.SetCurrent(net);
        if (device is IFileSystem fs) FileSystem.SetCurrent(fs);
        if (device is IPreferences prefs) Preferences.SetDefault(prefs);
        if (device is IMediaPicker picker) MediaPicker.SetDefault(picker);
        if (device is IBrowser browser) Browser.SetDefault(browser);
        if (device is ILauncher launcher) Launcher.SetDefault(launcher);
        if (device is IPhoneDialer dialer) PhoneDialer.SetDefault(dialer);
        if (device is IShare share) Share.SetDefault(share);
        if (device is IClipboard clipboard) Clipboard.SetDefault(clipboard);
        if (device is IGeolocation geo) Geolocation.SetDefault(geo);
    }

    public static void SetMainThread(Func<bool> isMainThread, Action<Action> beginInvoke) =>
        MainThread.SetCustomImplementation(isMainThread, beginInvoke);

    /// <summary>Raises the recognizer's Tapped and runs its Command, as a touch on the view does.</summary>
    public static void Tap(TapGestureRecognizer tap, View view) => tap.SendTapped(view, null);
}

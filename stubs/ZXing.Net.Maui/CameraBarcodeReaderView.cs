// Stand-in for ZXing.Net.Maui and ZXing.Net.Maui.Controls (not served here): the app makes a
// camera barcode reader view and uses nothing of it; there is no camera here to read from.
using Microsoft.Maui.Controls;

namespace ZXing.Net.Maui
{
    /// <summary>Marker: one page imports this namespace and uses nothing from it.</summary>
    public static class ZXingNetMauiMarker { }
}

namespace ZXing.Net.Maui.Controls
{
    public class CameraBarcodeReaderView : View { }
}

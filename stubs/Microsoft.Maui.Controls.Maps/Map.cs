// Stand-in for Microsoft.Maui.Controls.Maps and Microsoft.Maui.Maps (not served here): the map view
// the store page shows, which keeps the region it was moved to and the pins put on it. No tiles are
// drawn without a screen. The assembly's name starts with Microsoft, the only kind MAUI lets put types
// into its default XAML namespace, where the app's <Map> element sits.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices.Sensors;
using Microsoft.Maui.Maps;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.Maui.Controls.Maps")]

namespace Microsoft.Maui.Maps
{
    public enum MapType { Street, Satellite, Hybrid }

    public readonly struct Distance(double meters)
    {
        public double Meters { get; } = meters;

        public static Distance FromMiles(double miles) => new(miles * 1609.344);
    }

    public class MapSpan(Location center, Distance radius)
    {
        public Location Center { get; } = center;
        public Distance Radius { get; } = radius;

        public static MapSpan FromCenterAndRadius(Location center, Distance radius) => new(center, radius);
    }
}

namespace Microsoft.Maui.Controls.Maps
{
    public enum PinType { Generic, Place, SavedPin, SearchResult }

    public class Pin
    {
        public PinType Type { get; set; }
        public Location Location { get; set; }
        public string Label { get; set; }
        public string Address { get; set; }
    }

    public class Map : View
    {
        public bool IsShowingUser { get; set; }
        public MapType MapType { get; set; }
        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        /// <summary>The region last moved to.</summary>
        public MapSpan VisibleRegion { get; private set; }

        public void MoveToRegion(MapSpan mapSpan) => VisibleRegion = mapSpan;
    }
}

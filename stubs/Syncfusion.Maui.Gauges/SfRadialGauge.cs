// Stand-in for Syncfusion.Maui.Gauges (not served here): the radial gauge and the axis settings the
// app's XAML gives it. Nothing is drawn without a screen.
using System.Collections.ObjectModel;
using Microsoft.Maui.Controls;

namespace Syncfusion.Maui.Gauges;

public class SfRadialGauge : View
{
    public ObservableCollection<RadialAxis> Axes { get; } = new();
}

public class RadialAxis : Element
{
    public double RadiusFactor { get; set; }
    public bool ShowTicks { get; set; }
    public double Minimum { get; set; }
    public double Maximum { get; set; }
    public double Interval { get; set; }
    public double LabelOffset { get; set; }
}

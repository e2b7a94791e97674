// Stand-in for Microcharts and Microcharts.Maui (not served here): the chart view and the donut chart
// with its entries, as the app builds them. The view keeps the chart it is given; nothing is drawn
// without a screen.
using Microsoft.Maui.Controls;
using SkiaSharp;

namespace Microcharts
{
    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; }
        public float LabelTextSize { get; set; }
    }

    public class DonutChart : Chart { }

    public class ChartEntry(float value)
    {
        public float Value { get; } = value;
        public string Label { get; set; }
        public string ValueLabel { get; set; }
        public SKColor Color { get; set; }
    }
}

namespace Microcharts.Maui
{
    public class ChartView : View
    {
        public Chart Chart { get; set; }
    }
}

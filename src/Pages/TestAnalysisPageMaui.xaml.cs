/*
 * Code-behind for a MAUI content page whose visual tree comes entirely from its XAML.
 */
using System.Timers;

using Syncfusion.Maui.Gauges;
using Microsoft.Maui.Controls;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Graphics.Platform;
namespace VELVERO.Pages;

public partial class TestAnalysisPageMaui : ContentPage
{
    public TestAnalysisPageMaui()
    {
        // Builds the XAML-declared controls; skipping it leaves the page empty.
        this.InitializeComponent();
    }
}

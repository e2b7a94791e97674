/*
 * Page code-behind whose constructor only builds its XAML-declared layout.
 */
namespace VELVERO.Features.Apps.SpeedTest;

public partial class TestAnalysisPage : ContentPage
{
    public TestAnalysisPage()
    {
        // Without this call, none of the page's XAML elements exist.
        InitializeComponent();
    }
}

/*
 * Code-behind for a MAUI page whose constructor only loads the layout declared in its XAML.
 */
namespace VELVERO.Pages;

public partial class AboutUs : ContentPage
{
	public AboutUs()
	{
		InitializeComponent();
	}
}

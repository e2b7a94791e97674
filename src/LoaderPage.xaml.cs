/*
 * Content page whose layout comes from compiled XAML, loaded by its constructor.
 */
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
namespace VELVERO;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class LoaderPage : ContentPage
{
	public LoaderPage()
	{
		InitializeComponent();
	}
}

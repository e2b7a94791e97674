/*
 * A page with no code beyond loading its XAML.
 */
namespace VELVERO.Pages;

public partial class PrivacyPolicy : ContentPage
{
	public PrivacyPolicy()
	{
		InitializeComponent();
	}
}

/*
 * Code-behind that only loads this view's layout declared in XAML.
 */
namespace VELVERO.Features.Login.LoginScreen.Views;

public partial class SignUpView : ContentView
{
	public SignUpView()
	{
		// Named XAML elements stay null until this call runs.
		InitializeComponent();
	}
}

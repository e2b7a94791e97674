/*
 * Content view code-behind whose constructor only builds its XAML-defined layout.
 */
using VELVERO.Features.Login.LoginScreen;

namespace VELVERO.Features.Account.AddAccount.LoginScreen.Views;

public partial class SignUpView : ContentView
{
	public SignUpView()
	{
		InitializeComponent();
	}
}

/*
 * Code-behind for a MAUI content view whose constructor just loads its XAML-defined layout.
 */
using Microsoft.Maui.Controls;
using VELVERO.Features.Login.LoginScreen;

namespace VELVERO.Features.Account.AddAccount.LoginScreen.Views;

public partial class PasswordResetView : ContentView
{
    public PasswordResetView()
    {
        InitializeComponent();
    }
}

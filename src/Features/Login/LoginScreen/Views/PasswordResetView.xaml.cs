/*
 * Code-behind for a MAUI content view whose layout is declared in compiled XAML.
 */
using VELVERO.Features.Login.LoginScreen;
using VELVERO.Features.Login.LoginScreen.Views;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Login.LoginScreen.Views;
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class PasswordResetView : ContentView
{
    public PasswordResetView()
    {
        // Builds the XAML-declared elements; without this call the view stays empty.
        InitializeComponent();
    }
}

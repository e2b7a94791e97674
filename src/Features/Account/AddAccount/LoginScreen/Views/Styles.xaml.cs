/*
 * Backs a resource dictionary whose XAML markup is compiled at build time.
 */
namespace VELVERO.Features.Account.AddAccount.LoginScreen.Views;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class Styles : ResourceDictionary
{
    public Styles()
    {
        this.InitializeComponent();
    }
}

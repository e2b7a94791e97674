namespace VELVERO.Features.Account.Details;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class RoamingPage : ContentPage
{
    public AccountDetailsViewModel ViewModel;
    public RoamingPage()
    {
        InitializeComponent();

        // The page creates its own view model and uses it as the binding source.
        ViewModel = new AccountDetailsViewModel();
        BindingContext = ViewModel;
    }

    /// <summary>
    /// Runs on every toggle of the roaming switch, in either direction, and does not pass the new
    /// switch value on.
    /// </summary>
    private void SwitchCell_OnOnChanged(object sender, ToggledEventArgs e)
    {
        ViewModel.SetRoaming();
    }
}

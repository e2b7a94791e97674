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
    /// Runs on every change of the roaming switch, in either direction, and does not pass the new
    /// switch value on. The binding setting the switch to the server's state on load is no toggle.
    /// </summary>
    private void SwitchCell_OnOnChanged(object sender, ToggledEventArgs e)
    {
        if (e.Value != ViewModel.AccountDetails?.roamingStatus)
            ViewModel.SetRoaming();
    }
}

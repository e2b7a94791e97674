/*
 * Page shown while there is no connection; while visible it listens for connectivity changes and
 * pops itself off the modal stack once internet access returns.
 */
using Microsoft.Maui.Networking;
 
namespace VELVERO;
 
public partial class NoInternetPage : ContentPage
{
    NetworkAccess current;
 
    public NoInternetPage()
    {
        this.InitializeComponent();
        current = Connectivity.NetworkAccess;
        NavigationPage.SetHasBackButton(this, false);
    }
 
    protected override void OnAppearing()
    {
        base.OnAppearing();
        // Subscribing here and unsubscribing in OnDisappearing stops the static event from keeping
        // this page alive after it leaves.
        StartListening();
    }
 
    protected override void OnDisappearing()
    {
        base.OnDisappearing(); 
        StopListening();
    }
 
    public async void ShowAlert()
    {
        await Navigation.PopModalAsync();
    }
 
    public void StartListening()
    {
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
    }
 
    public void StopListening()
    {
        Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
    }
    private void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
    {
        // Only full Internet access dismisses the page; other access levels leave it showing.
        if (e.NetworkAccess == NetworkAccess.Internet)
        {
            ShowAlert();
        }
    }
}

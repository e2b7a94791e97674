/*
 * Shows a three-slide introductory carousel before login and sends the user on to either the login
 * screen or the offline menu. The constructor builds the slide list and makes the page its own
 * binding context, exposing MyDataSource and Position to bindings. While the page is visible it
 * listens for connectivity changes and shows a modal page when full internet access is lost. The
 * subscription is removed when the page disappears. Both button handlers share one device check
 * that decides between replacing the main page and pushing onto the navigation stack.
 */
using VELVERO.Features.Offline;

namespace VELVERO.Features.WalkThrough;
[XamlCompilation(XamlCompilationOptions.Compile)]

public partial class WalkPage : ContentPage
{
    // This current networkaccess will hold the network access value gotten by the device on network connection
    private NetworkAccess current;

	public WalkPage()
	{
		InitializeComponent();

        current = Connectivity.NetworkAccess;

        NavigationPage.SetHasNavigationBar(this, false);

        MyDataSource = new List<CarouselData>
        {

            new CarouselData{Title="View Balances", Detail="View balances for SMS, Data & Voice", Animation= "coinfall.json" },
             new CarouselData{Title="Recharge & Pay bills", Detail="Buy airtime & pay your bills", Animation= "creditc.json" },
            new CarouselData{Title="Find VELVERO Stores", Detail="Locate VELVERO stores throughout the country",  Animation= "locatebtc.json" }
                     };

        BindingContext = this;
    }

    public List<CarouselData> MyDataSource { get; set; }
    private int _position;
    public int Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
            // Notifying on every set lets bindings follow the current slide when Position is
            // changed from code.
            OnPropertyChanged(nameof(Position));
        }
    }

    protected override void OnAppearing()
    {
        base.OnAppearing();

        StartListening();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();

        // Unsubscribing here pairs with OnAppearing, so repeated appearances do not stack several
        // handlers on the static event.
        StopListening();
    }

    public void StartListening()
    {
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
    }

    public void StopListening()
    {
        Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
    }

    private void Connectivity_ConnectivityChanged(object sender, Microsoft.Maui.Networking.ConnectivityChangedEventArgs e)
    {
        // Any state other than Internet counts as offline, including ConstrainedInternet, Local
        // and None.
        if (e.NetworkAccess != NetworkAccess.Internet)
        {
            ShowAlert();
        }
    }

    public void ShowAlert()
    {
        Navigation.PushModalAsync(new NoInternetPage());
    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
       
        var Brand = DeviceInfo.Manufacturer;
        var OsVersion = DeviceInfo.Version;

        // A Huawei device on version 6.0 has Major 6, so it gets the login screen as a new root
        // inside a fresh NavigationPage. Huawei on 7 or later, and every other maker, pushes onto
        // the existing stack instead.
        if (Brand == "HUAWEI")
        {
            if (OsVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new Login.LoginScreen.LoginScreen());
            }
            else
            {
                Navigation.PushAsync(new Login.LoginScreen.LoginScreen());
            }
           
        }
        else
        {
            Navigation.PushAsync(new Login.LoginScreen.LoginScreen());
        }
        
    }
    
    
    /// <summary>
    /// Uses the same device rule as Button_OnClicked, but leads to the offline menu.
    /// </summary>
    private void Offline_OnClicked(object sender, EventArgs e)
    {
       
        var Brand = DeviceInfo.Manufacturer;
        var OsVersion = DeviceInfo.Version;

        if (Brand == "HUAWEI")
        {
            if (OsVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new OffMenuPage());
            }
            else
            {
                Navigation.PushAsync(new OffMenuPage());
            }
           
        }
        else
        {
            Navigation.PushAsync(new OffMenuPage());
        }
        
    }
}

using VELVERO.Features.Account;
using VELVERO.Features.Apps.CVM;
using VELVERO.Features.Apps.PremierLeague;
using VELVERO.Features.Apps.Showmax;
using VELVERO.Features.Apps.SpeedTest;
using VELVERO.Features.Apps.SupportChat;
using VELVERO.Features.Apps.Vandalism;
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using Newtonsoft.Json.Linq;

namespace VELVERO;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class AppsMenuPage : ContentPage
{
    private readonly ServiceApi _apiServices;
    private AcountViewModel vm;

    public List<AppMenuItem> menuList { get; set; }
    public AppsMenuPage()
	{
        _apiServices = new ServiceApi();
        menuList = new List<AppMenuItem>();
        InitializeComponent();

        // The view model also supplies AppsBannerUrl for the banner image.
        BindingContext = vm = new AcountViewModel();
        AppMenuItem itemmenu1 = new AppMenuItem()
        {
            Title = "Speed Test",
            Image = "speedtestg.png",
            TargetType = typeof(OklarPage)
        };
        AppMenuItem itemmenu2 = new AppMenuItem()
        {
            Title = "Premier League",
            Image = "football.png",
            TargetType = typeof(PremierLeagueMenuPage)
        };
        AppMenuItem itemmenu3 = new AppMenuItem()
        {
            Title = "Self Care",
            Image = "selfcare.png",
            TargetType = typeof(ChatPage)
        };

        AppMenuItem itemmenu4 = new AppMenuItem()
        {
            Title = "Store Locator",
            Image = "storelocator.png",
            TargetType = typeof(StoreList)
        };

        AppMenuItem itemmenu5 = new AppMenuItem()
        {
            Title = "Vandalism",
            Image = "vandalism.png",
            TargetType = typeof(VandalismPageStep1)
        };
        AppMenuItem itemmenu6 = new AppMenuItem()
        {
            Title = "Showmaxb",
            Image = "showmaxb.png",
            TargetType = typeof(ShowmaxPackagesPage)
        };
        AppMenuItem itemmenu7 = new AppMenuItem()
        {
            Title = "Zennodor",
            Image = "cvm.png",
            TargetType = typeof(SubscribeToZennodorPage)
        };
        AppMenuItem itemmenu8 = new AppMenuItem()
        {
            Title = "Fast Connect",
            Image = "fastconnect.png",
            TargetType = typeof(Features.Apps.FastConnect.PrepaidOffersPage)
        };
        menuList.Add(itemmenu1);
        menuList.Add(itemmenu3);
        menuList.Add(itemmenu4);
        menuList.Add(itemmenu5);
        menuList.Add(itemmenu6);

        // The Zennodor tile is listed only when this setting is true. The list order sets the tile
        // order in the three-column grid.
        if (Settings.disableRecharge) {
             menuList.Add(itemmenu7);
        }
        
        menuList.Add(itemmenu8);
        // This must come after InitializeComponent, because that call creates
        // AppsHomeMenulistView. Assigning ItemsSource here replaces the XAML binding to Items.
        AppsHomeMenulistView.ItemsSource = menuList;

    }




    /// <summary>
    /// This is async void and is started fire-and-forget from the tap handler, so the caller sees
    /// no completion or exception.
    /// </summary>
    public async void CheckIfNew()
    {
        string deviceBrand = DeviceInfo.Manufacturer;
        Version systemVersion = DeviceInfo.Version;

        var model = await _apiServices.GetCheckProfileTask();
        // If the check succeeds, the profile page opens directly. Otherwise the user must first
        // confirm subscribing, and Cancel leaves the page unchanged.
        if (model.success)
        {
            if (deviceBrand == "HUAWEI")
            {
                if (systemVersion.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new ShowProfilePage());
                }
                else
                {
                    await Navigation.PushAsync(new ShowProfilePage());
                }
            }
            else
            {
                await Navigation.PushAsync(new ShowProfilePage());
            }
        }
        else
        {
            bool option = await DisplayAlert("Subscribe to Zennodor?", "By clicking on the 'Subscribe' button, your Zennodor account will be created", "Subscribe", "Cancel");
            if (option)
            {
                if (deviceBrand == "HUAWEI")
                {
                    if (systemVersion.Major < 7)
                    {
                        Application.Current.MainPage = new NavigationPage(new ShowProfilePage());
                    }
                    else
                    {
                        await Navigation.PushAsync(new ShowProfilePage());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new ShowProfilePage());
                }
            }
            else
            {
                return;
            }
        }
    }


    private void MenuListView_OnItemTapped(object sender, TappedEventArgs e)
    {
        string deviceBrand = DeviceInfo.Manufacturer;
        Version systemVersion = DeviceInfo.Version;
        // The sender is the tapped template Grid, whose BindingContext is the AppMenuItem for that
        // tile.
        var model = (sender as VisualElement)?.BindingContext as AppMenuItem;
        Type nextView = model.TargetType;
        // The Zennodor tile is recognised by its Title, not its TargetType. Renaming the title sends
        // taps to the generic navigation below instead of the profile check.
        if (model.Title == "Zennodor")
        {
            CheckIfNew();
        }
        else
        {
            if (deviceBrand == "HUAWEI")
            {
                if (systemVersion.Major < 7)
                {
                    // On HUAWEI devices with a system major version below 7, the whole main page
                    // is replaced instead of pushed, so the previous navigation stack is
                    // discarded. The same rule is repeated in CheckIfNew.
                    Application.Current.MainPage = new NavigationPage((Page)Activator.CreateInstance(nextView));
                }
                else
                {
                    // Activator.CreateInstance needs every TargetType to be a Page with a public
                    // parameterless constructor. The push is not awaited.
                    Navigation.PushAsync((Page)Activator.CreateInstance(nextView));
                }
            }
            else
            {
                Navigation.PushAsync((Page)Activator.CreateInstance(nextView));
            }
        }
    }

    /// <summary>
    /// Returning true consumes the hardware back press. The app is always rebuilt from a fresh
    /// AppShell, which also recovers from a replaced MainPage.
    /// </summary>
    protected override bool OnBackButtonPressed()
	{
		string deviceBrand = DeviceInfo.Manufacturer;
		Version sytemVersion = DeviceInfo.Version;
		Application.Current.MainPage = new NavigationPage(new AppShell());
		return true;
    }

}

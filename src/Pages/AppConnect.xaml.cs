/*
 * Shows a list of app tiles and opens the page behind a tapped tile. Each menu item pairs a title
 * and image with a page type, and a tap creates that page by reflection. On devices whose
 * manufacturer is exactly "HUAWEI" with an OS major version below 7, the page becomes the new root
 * inside a fresh NavigationPage; everywhere else it is pushed onto the current stack. The Zennodor
 * tile goes through a profile check first, and the back button resets the app to a new AppShell.
 */
namespace VELVERO.Pages;

public partial class AppConnect : ContentPage
{
    /// <summary>
    /// Only CheckIfNew calls this service, for the profile check.
    /// </summary>
    readonly VELVERO.Service.ServiceApi? _apiServices = new();

    /// <summary>
    /// The order items are added in the constructor is the order the tiles appear.
    /// </summary>
    public List<VELVERO.Models.AppMenuItem>? menuList { get; set; } = new();

    VELVERO.Features.Account.AcountViewModel vm;
    public AppConnect()
    {
        InitializeComponent();
        // The view model is created once per page; the field keeps a reference to it alongside
        // BindingContext.
        BindingContext = vm = new VELVERO.Features.Account.AcountViewModel();

        // TargetType is created with Activator.CreateInstance and cast to Page on tap, so each
        // type needs a public parameterless constructor and must derive from Page.
        var mci0 = new VELVERO.Models.AppMenuItem
        {
            Title = "Speed Test",
            Image = "speedtest.png",
            TargetType = typeof(VELVERO.Features.Apps.SpeedTest.OklarPage)
        };

        var mci1 = new VELVERO.Models.AppMenuItem
        {
            Title = "Premier League",
            Image = "football.png",
            TargetType = typeof(VELVERO.Features.Apps.PremierLeague.PremierLeagueMenuPage)
        };

        var mci2 = new VELVERO.Models.AppMenuItem
        {
            Title = "Self Care",
            Image = "selfcare.png",
            TargetType = typeof(VELVERO.Features.Apps.SupportChat.ChatPage)
        };

        var mci3 = new VELVERO.Models.AppMenuItem
        {
            Title = "Store Locator",
            Image = "storelocator.png",
            TargetType = typeof(StoreList)
        };

        var mci4 = new VELVERO.Models.AppMenuItem
        {
            Title = "Vandalism",
            Image = "vandalism.png",
            TargetType = typeof(VELVERO.Features.Apps.Vandalism.VandalismPageStep1)
        };

        var mci5 = new VELVERO.Models.AppMenuItem
        {
            Title = "Showmax",
            Image = "showmax.png",
            TargetType = typeof(VELVERO.Features.Apps.Showmax.ShowmaxPackagesPage)
        };

        var mci6 = new VELVERO.Models.AppMenuItem
        {
            Title = "Zennodor",
            Image = "cvm.png",
            TargetType = typeof(VELVERO.Features.Apps.CVM.SubscribeToZennodorPage)
        };

        var mci7 = new VELVERO.Models.AppMenuItem
        {
            Title = "Fast Connect",
            Image = "fastconnect.png",
            TargetType = typeof(VELVERO.Features.Apps.FastConnect.PrepaidOffersPage)
        };


        menuList.Add(mci0);
        menuList.Add(mci3);
        menuList.Add(mci4);
        menuList.Add(mci5);

        // Zennodor appears only when this setting is true. Its position depends on that, so with the
        // flag off Fast Connect is the fifth tile and not the sixth.
        if (VELVERO.Helpers.Settings.disableRecharge)
        {
            menuList.Add(mci6);
        }

        menuList.Add(mci7);

        // This is assigned after every Add because a List raises no change notifications, so items
        // added later would not reach the view.
        AppsHomeMenulistView.ItemsSource = menuList;
    }

    /// <summary>
    /// A successful profile check opens ShowProfilePage straight away. Otherwise the user is asked
    /// to confirm, and Cancel leaves the current page as it is. The method is async void, so
    /// callers cannot await it or see its exceptions.
    /// </summary>
    public async void CheckIfNew()
    {

        var profileResult = await _apiServices.GetCheckProfileTask();
        if (profileResult.success == true)
        {
            var m = DeviceInfo.Manufacturer;

            var v = DeviceInfo.Version;

            // The comparison is exact and case-sensitive. For example, OS version 6.0 gives major
            // 6 and replaces the root, which drops the back stack, while 7.0 pushes normally.
            if (m == "HUAWEI")
            {

                if (v.Major < 7)
                {

                    Application.Current.MainPage = new NavigationPage(new VELVERO.Features.Apps.CVM.ShowProfilePage());

                }
                else
                {
                    await Navigation.PushAsync(new VELVERO.Features.Apps.CVM.ShowProfilePage());

                }
            }
            else
            {
                await Navigation.PushAsync(new VELVERO.Features.Apps.CVM.ShowProfilePage());

            }
        }
        else
        {
            // DisplayAlert returns true only when the accept button, "Subscribe", is chosen.
            bool yesNo = await DisplayAlert("Subscribe to Zennodor?", "By clicking on the 'Subscribe' button, your Zennodor account will be created", "Subscribe", "Cancel");
            if (yesNo)
            {
                var m = DeviceInfo.Manufacturer;

                var v = DeviceInfo.Version;

                if (m == "HUAWEI")
                {

                    if (v.Major < 7)
                    {

                        Application.Current.MainPage = new NavigationPage(new VELVERO.Features.Apps.CVM.ShowProfilePage());

                    }
                    else
                    {
                        await Navigation.PushAsync(new VELVERO.Features.Apps.CVM.ShowProfilePage());

                    }
                }
                else
                {
                    await Navigation.PushAsync(new VELVERO.Features.Apps.CVM.ShowProfilePage());

                }
            }
        }
    }
    void MenuListView_OnItemTapped(object sender, ItemTappedEventArgs? e)
    {
        var m = DeviceInfo.Manufacturer;

        var v = DeviceInfo.Version;

        // A null event argument leaves item null and the tap is ignored. An item of any other type
        // makes the cast throw.
        var item = (VELVERO.Models.AppMenuItem?)e?.Item;
        if (item != null)
        {
            // Zennodor is matched by its title text and not by TargetType, so changing its Title
            // string would send the tap to SubscribeToZennodorPage directly.
            if (item.Title == "Zennodor")
            {
                CheckIfNew();
                return;
            }
            var targetType = item.TargetType;

            if (m == "HUAWEI")
            {

                if (v.Major < 7)
                {

                    // Replacing MainPage discards the current navigation stack, so the user cannot
                    // go back to this menu.
                    Application.Current.MainPage = new NavigationPage((Page)Activator.CreateInstance(targetType));

                }
                else
                {
                    // PushAsync is not awaited, so the handler returns before the navigation
                    // finishes.
                    Navigation.PushAsync((Page)Activator.CreateInstance(targetType));

                }
            }
            else
            {
                Navigation.PushAsync((Page)Activator.CreateInstance(targetType));

            }
        }
    }

    /// <summary>
    /// Returning true marks the back press as handled, so the platform's default back action does
    /// not run. Instead the root is replaced with a new AppShell.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        var m = DeviceInfo.Manufacturer;

        var v = DeviceInfo.Version;

        Application.Current.MainPage = new NavigationPage(new AppShell());    // set the new root

        return true;
    }
}

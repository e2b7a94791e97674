/*
 * Home screen code-behind that shows the user's balances, sizes its controls to the display, and
 * routes taps to other pages. The constructor checks network access once. When online it builds a
 * CardsSampleViewModel as the binding context; otherwise it shows NoInternetPage modally. It then
 * sets the default Data panel state, sizes controls by screen width in device-independent units,
 * and chooses the bottom-bar buttons from Settings.disableRecharge. Every navigating handler uses
 * the same rule: it replaces the app's MainPage only for the checked manufacturer on an OS major
 * version below 7, and pushes onto the current stack otherwise.
 */
using System.Windows.Input;
using VELVERO;
using VELVERO.ExtensionModels;
using VELVERO.Features.Account.Balances;
using VELVERO.Features.Apps.CVM;
using VELVERO.Features.Apps.Showmax;
using VELVERO.Features.Apps.SpeedTest;
using VELVERO.Features.Design1;
using VELVERO.Features.Shop.Postpaid.Mobile;
using VELVERO.Features.Shop.Prepaid.Mobile;
using VELVERO.Helpers;
using VELVERO.Service;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Networking;

namespace VELVERO.Features.Design2;

public partial class HomePage2Detail : ContentPage
{
    /// <summary>
    /// Used only by CheckIfNewZennodorAccount to ask the service whether a profile exists.
    /// </summary>
    private ServiceApi _apiServices = new();
    /// <summary>
    /// Stays null when the constructor found no internet access. Every read of it in this class is
    /// guarded by ?. or a null check, so offline taps do nothing instead of throwing.
    /// </summary>
    public CardsSampleViewModel vm;
    public HomePage2Detail()
    {
        InitializeComponent();
        RefreshCommand = new Command(Refresh);
        // Network state is read once here. Later changes reach this page only through
        // Connectivity_ConnectivityChanged, while StartListening's subscription is active.
        current =Connectivity.NetworkAccess;
        if (current == NetworkAccess.Internet)
        {
            vm = new CardsSampleViewModel();
            BindingContext = vm;
        }
        else
        {
            ShowAlert();
        }
        // The page's own command: the view model has no RefreshCommand for the XAML binding.
        pullToRefresh.Command = RefreshCommand;

        // This starting state is the same as the one DataButton_OnClicked sets: the data labels
        // are visible and the data image is highlighted.
        nameLableData.IsVisible = true;
        amountLableData.IsVisible = true;
        dataButton.Source = "dataclicked.png";
        voiceButton.Source = "voiceunclicked.png";
        buyButton.Source = "buyunclicked.png";
        speedTestButton.Source = "speedunclicked.png";
        showmaxButton.Source = "showmaxb.png";
        nameLableSMS.IsVisible = false;
        amountLableSMS.IsVisible = false;

        // MainDisplayInfo reports pixels. Dividing by Density below gives device-independent
        // units, so a 1080-pixel-wide screen at density 3 gives widthD 360.
        var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
        width = mainDisplayInfo.Width;
        height = mainDisplayInfo.Height;
        var screenDensity = mainDisplayInfo.Density;

        nameLableVOICE.IsVisible = false;
        amountLableVOICE.IsVisible = false;
        buyNavigateButton.IsVisible = false;
        storesButton.IsVisible = false;
        screendensityM = screenDensity;
        widthD = width / screendensityM;
        heightD = height / screendensityM;
        // The height-to-width ratio, for example 2340 / 1080 ≈ 2.17.
        differenceM = height / width;
        // This must come after widthD is computed. Before that widthD is 0, which would always
        // select the smallest size band.
        adjustSizesButtons();
        // This must run after adjustSizesButtons and after the initial image setup, because it
        // decides which of smsButton and zennodorButton gets an image and which bottom-bar button is
        // shown.
        changeUserNavigationButtons();
        AddTag();
    }

    private double width;
    private double height;
    private double differenceM;
    private double screendensityM;
    private double densityxM;
    private double widthD;
    private double heightD;
    /// <summary>
    /// Assigned in the constructor before it is given to pullToRefresh.Command.
    /// </summary>
    public ICommand? RefreshCommand;

    private NetworkAccess current;
    

    public void AddTag()
    {
        
        
    }
    private void TagsReceived(Dictionary<string, object> tags)
    {
        if (tags != null)
        {
            tags.ContainsKey("Phone");
        }
    }
    /// <summary>
    /// Clears the refresh spinner as soon as GetBalances returns. When vm is null, the spinner is
    /// only stopped.
    /// </summary>
    public void Refresh()
    {
        vm?.GetBalances();
        pullToRefresh.IsRefreshing = false;
    }
    

    /// <summary>
    /// Returning true consumes the back press, so the page stays. The call also re-subscribes to
    /// connectivity changes.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        StartListening();
        return true;
    }

    /// <summary>
    /// Subscribes each time the page appears. OnDisappearing removes the subscription, so a hidden
    /// page gets no connectivity events.
    /// </summary>
    protected override void OnAppearing()
    {
        base.OnAppearing();
        StartListening();
    }

    protected override void OnDisappearing()
    {
        base.OnDisappearing();
        StopListening();
    }

    /// <summary>
    /// The push is not awaited. Each call pushes a new NoInternetPage, so repeated connectivity
    /// drops can stack several of them.
    /// </summary>
    public void ShowAlert()
    {
        Navigation.PushModalAsync(new NoInternetPage());
    }
    /// <summary>
    /// Opens RechargePage. Its FocusEventArgs parameter means it is wired to a focus event, not a
    /// click.
    /// </summary>
    private void Quick_OnClicked(object o, FocusEventArgs focusEventArgs)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        // The manufacturer check is an exact, case-sensitive string compare. For example, a
        // matching device on OS 6.0 has Major 6 < 7, so MainPage is replaced and the current
        // navigation stack is dropped. On 8.0 the page is pushed instead.
        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new RechargePage());
            }
            else
            {
                Navigation.PushAsync(new RechargePage());
            }
        }
        else
        {
            Navigation.PushAsync(new RechargePage());
        }
    }
    /// <summary>
    /// Opens StoreList with the same manufacturer and version routing. This button is visible only
    /// when recharge is disabled.
    /// </summary>
    private void Stores_OnClicked(object o, EventArgs eventArgs)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new StoreList());
            }
            else
            {
                Navigation.PushAsync(new StoreList());
            }
        }
        else
        {
            Navigation.PushAsync(new StoreList());
        }
    }
    /// <summary>
    /// Gets the platform IAppHandler through DependencyService and asks it to launch the external
    /// app. The method has no await, so it finishes synchronously.
    /// </summary>
    private async void mobileMoney_OnClicked(object o, FocusEventArgs focusEventArgs)
    {
        var openApp = DependencyService.Get<IAppHandler>();
        openApp.OpenExternalApp();
    }

    /// <summary>
    /// Computes the screen diagonal in pixels by Pythagoras, then in device-independent units. For
    /// 1080×2340 this is sqrt(1,166,400 + 5,475,600) ≈ 2577.2 px, or ≈ 859.1 at density 3. The
    /// results stay in local variables.
    /// </summary>
    public void CalculateSquareRoot()
    {
        var heightPow = height * height;
        var widthPow = width * width;
        var addition = widthPow + heightPow;
        var squareRoot = Math.Sqrt(addition);
        var xd = squareRoot / screendensityM;
        var answer = squareRoot.ToString();
        
    }
    /// <summary>
    /// Picks one of five size bands from widthD: ≤320, 320–360 exclusive, 360–380 inclusive,
    /// 380–400, and &gt;400. The bands touch without overlapping, so exactly one block runs. Circle
    /// and button sizes grow with each band.
    /// </summary>
    public void adjustSizesButtons()
    {
        if (widthD <= 320)
        {
            BalanceCircle.WidthRequest = 130;
            BalanceCircle.HeightRequest = 130;
            CarouselViewSpace.HeightRequest = 160;
            BoxViewSlideCard.HeightRequest = 150;
            dataButton.WidthRequest = 40;
            dataButton.HeightRequest = 40;
            voiceButton.WidthRequest = 40;
            voiceButton.HeightRequest = 40;
            smsButton.WidthRequest = 40;
            smsButton.HeightRequest = 40;
            zennodorButton.WidthRequest = 40;
            zennodorButton.HeightRequest = 40;
            buyButton.WidthRequest = 40;
            // In this band, buyButton's height is set after the social icons, but it still gets
            // the same 40 as the other buttons.
            facebookIcon.HeightRequest = 30;
            twitterIcon.HeightRequest = 30;
            facebookIcon.WidthRequest = 30;
            twitterIcon.WidthRequest = 30;
            
            buyButton.HeightRequest = 40;
            speedTestButton.WidthRequest = 40;
            speedTestButton.HeightRequest = 40;
            showmaxButton.WidthRequest = 40;
            showmaxButton.HeightRequest = 40;
        }
        // Both ends are strict, so exactly 320 falls into the band above and exactly 360 into the
        // band below.
        if(widthD > 320 && widthD < 360)
        {
            BalanceCircle.WidthRequest = 140;
            BalanceCircle.HeightRequest = 140;
            BoxViewSlideCard.HeightRequest = 170;
            CarouselViewSpace.HeightRequest = 180;
            dataButton.WidthRequest = 50;
            dataButton.HeightRequest = 50;
            voiceButton.WidthRequest = 50;
            voiceButton.HeightRequest = 50;
            smsButton.WidthRequest = 50;
            smsButton.HeightRequest = 50;
            zennodorButton.WidthRequest = 50;
            zennodorButton.HeightRequest = 50;
            buyButton.WidthRequest = 50;
            buyButton.HeightRequest = 50;
            speedTestButton.WidthRequest = 50;
            speedTestButton.HeightRequest = 50;
            // From this band upward the showmax button is 10 units larger than the other round
            // buttons. In the smallest band they are equal.
            showmaxButton.WidthRequest = 60;
            showmaxButton.HeightRequest = 60;
            facebookIcon.HeightRequest = 40;
            twitterIcon.HeightRequest = 40;
            facebookIcon.WidthRequest = 40;
            twitterIcon.WidthRequest = 40;
        }                                                                               
         
        if (widthD >= 360 && widthD <= 380)
        {
            BalanceCircle.WidthRequest = 160;
            BalanceCircle.HeightRequest = 160;
            BoxViewSlideCard.HeightRequest = 180;
            CarouselViewSpace.HeightRequest = 190;
            dataButton.WidthRequest = 60;
            dataButton.HeightRequest = 60;
            voiceButton.WidthRequest = 60;
            voiceButton.HeightRequest = 60;
            smsButton.WidthRequest = 60;
            smsButton.HeightRequest = 60;
            zennodorButton.WidthRequest = 60;
            zennodorButton.HeightRequest = 60;
            buyButton.WidthRequest = 60;
            buyButton.HeightRequest = 60;
            speedTestButton.WidthRequest = 60;
            speedTestButton.HeightRequest = 60;
            showmaxButton.WidthRequest = 70;
            showmaxButton.HeightRequest = 70;
            facebookIcon.HeightRequest = 32;
            twitterIcon.HeightRequest = 32;
            facebookIcon.WidthRequest = 32;
            twitterIcon.WidthRequest = 32;
        }
        
        if (widthD > 380 && widthD <= 400)
        {
            BalanceCircle.WidthRequest = 180;
            BalanceCircle.HeightRequest = 180;
            BoxViewSlideCard.HeightRequest = 180;
            CarouselViewSpace.HeightRequest = 190;
            dataButton.WidthRequest = 70;
            dataButton.HeightRequest = 70;
            voiceButton.WidthRequest = 70;
            voiceButton.HeightRequest = 70;
            smsButton.WidthRequest = 70;
            smsButton.HeightRequest = 70;
            zennodorButton.WidthRequest = 70;
            zennodorButton.HeightRequest = 70;
            buyButton.WidthRequest = 70;
            buyButton.HeightRequest = 70;
            speedTestButton.WidthRequest = 70;
            speedTestButton.HeightRequest = 70;
            showmaxButton.WidthRequest = 80;
            showmaxButton.HeightRequest = 80;
            // Only this band sets margins. Voice and sms sit 120 and 240 below data, and
            // zennodorButton shares sms's 240 slot. changeUserNavigationButtons gives an image to
            // only one of these two.
            BalanceCircle.Margin = new Thickness(0, 20,0,0);
            dataButton.Margin = new Thickness(10, 0,0,0);
            voiceButton.Margin = new Thickness(10, 120,0,0);
            smsButton.Margin = new Thickness(10, 240,0,0);
            zennodorButton.Margin = new Thickness(10, 240,0,0);
            balanceFrame.Margin = new Thickness(10, 5,10,10);
            // Width and height of -1 ask AbsoluteLayout to give speedTestButton its own measured
            // size at the given position.
            AbsoluteLayout.SetLayoutBounds(speedTestButton, new Rect(1, 0.7, -1, -1));
            facebookIcon.HeightRequest = 40;
            twitterIcon.HeightRequest = 40;
            facebookIcon.WidthRequest = 40;
            twitterIcon.WidthRequest = 40;
        }
         
        if (widthD > 400)
        {
            BalanceCircle.WidthRequest = 200;
            BalanceCircle.HeightRequest = 200;
            BoxViewSlideCard.HeightRequest = 180;
            CarouselViewSpace.HeightRequest = 190;
            dataButton.WidthRequest = 80;
            dataButton.HeightRequest = 80;
            voiceButton.WidthRequest = 80;
            voiceButton.HeightRequest = 80;
            smsButton.WidthRequest = 80;
            smsButton.HeightRequest = 80;
            zennodorButton.WidthRequest = 80;
            zennodorButton.HeightRequest = 80;
            buyButton.WidthRequest = 80;
            buyButton.HeightRequest = 80;
            speedTestButton.WidthRequest = 80;
            speedTestButton.HeightRequest = 80;
            showmaxButton.WidthRequest = 90;
            showmaxButton.HeightRequest = 90;
            facebookIcon.HeightRequest = 40;
            twitterIcon.HeightRequest = 40;
            facebookIcon.WidthRequest = 40;
            twitterIcon.WidthRequest = 40;
        }
    }

    public void changeUserNavigationButtons()
    {
        // Read once here. The button handlers read Settings.disableRecharge again on each tap.
        var disableRecharge = Settings.disableRecharge;
        CalculateSquareRoot();

        // When recharge is disabled, the stores button replaces the pay button, and smsButton
        // carries the image. Otherwise zennodorButton does. The button left without a Source stays
        // in the grid with no image.
        if (disableRecharge)
        {
            buyNavigateButton.IsVisible = false;
            storesButton.IsVisible = true;
            smsButton.Source = "smsunclicked.png";
        }
        else
        {
            buyNavigateButton.IsVisible = true;
            storesButton.IsVisible = false;
            zennodorButton.Source = "paselaunclicked.png";
        }
    }

    /// <summary>
    /// Opens the social page in the system browser. The task is not awaited, so the handler returns
    /// at once.
    /// </summary>
    private void facebookTap(object sender, EventArgs e)
    {
        Browser.OpenAsync(new Uri("https://www.facebook.com/example.telecom/"));
    }

   
    private void twitterTap(object sender, EventArgs e)
    {
        Browser.OpenAsync(new Uri("https://twitter.com/example_telecom"));
    }

    private void Buy_OnClicked(object o, EventArgs eventArgs)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new PayPage());
            }
            else
            {
                Navigation.PushAsync(new PayPage());
            }
        }
        else
        {
            Navigation.PushAsync(new PayPage());
        }
    }

    /// <summary>
    /// Unlike Refresh, this handler leaves IsRefreshing untouched.
    /// </summary>
    private void PullToRefresh_OnRefreshing(object sender, EventArgs e)
    {
        vm?.GetBalances();
    }
    
    /// <summary>
    /// Each call removes any earlier subscription of the same handler before adding it, so at most
    /// one is active, and StopListening removes it.
    /// </summary>
    public void StartListening()
    {
        Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;
        Connectivity.ConnectivityChanged += Connectivity_ConnectivityChanged;
    }
    public void StopListening() => Connectivity.ConnectivityChanged -= Connectivity_ConnectivityChanged;

    /// <summary>
    /// Every state other than Internet triggers the alert, including ConstrainedInternet, Local,
    /// None and Unknown.
    /// </summary>
    void Connectivity_ConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
    {
        if (e.NetworkAccess != NetworkAccess.Internet)
        {
            ShowAlert();
        }
    }

    /// <summary>
    /// Opens BalancesPage with the same manufacturer and version routing.
    /// </summary>
    private void OnBalanceTapped(object sender, EventArgs e)
    {
       string manufacturer = DeviceInfo.Manufacturer;
       var version = DeviceInfo.Version;

       if (manufacturer == "HUAWEI")
       {
           if (version.Major <7)
           {
               Microsoft.Maui.Controls.Application.Current.MainPage =
                   new NavigationPage(new BalancesPage());
           }
           else
           {
               Navigation.PushAsync(new BalancesPage());
           }
       }
       else
       {
           Navigation.PushAsync(new BalancesPage());
       }
    }

    private void OnBannerImageTapped(object sender, EventArgs eventArgs)
    { var photo = (eventArgs as TappedEventArgs).Parameter.ToString();
        Browser.OpenAsync(new Uri(photo));
    }

    /// <summary>
    /// Shows only the data labels, hides the SMS and voice labels, and resets every other button
    /// image to its unclicked state.
    /// </summary>
    private void DataButton_OnClicked(object sender, EventArgs e)
    {
        nameLableData.IsVisible = true;
        amountLableData.IsVisible = true;
        nameLableSMS.IsVisible = false;
        amountLableSMS.IsVisible = false;
        dataButton.Source = "dataclicked.png";
        voiceButton.Source = "voiceunclicked.png";
        buyButton.Source = "buyunclicked.png";
        speedTestButton.Source = "speedunclicked.png";
        showmaxButton.Source = "showmaxb.png";
        nameLableVOICE.IsVisible = false;
        amountLableVOICE.IsVisible = false;

        // Puts back the unclicked image on whichever of smsButton or zennodorButton is in use,
        // undoing the highlight SmsButton_OnClicked set.
        if (Settings.disableRecharge)
        {
            
            smsButton.Source = "smsunclicked.png";
        }
        else
        {
            zennodorButton.Source = "paselaunclicked.png";
        }
        
        
    }

    /// <summary>
    /// Same pattern as DataButton_OnClicked, but shows the voice labels and highlights the voice
    /// image.
    /// </summary>
    private void VoiceButton_OnClicked(object sender, EventArgs e)
    {
        nameLableData.IsVisible = false;
        amountLableData.IsVisible = false;
        dataButton.Source = "dataunclicked.png";
        voiceButton.Source = "voiceclicked.png";
        buyButton.Source = "buyunclicked.png";
        speedTestButton.Source = "speedunclicked.png";
        showmaxButton.Source = "showmaxb.png";
        nameLableSMS.IsVisible = false;
        amountLableSMS.IsVisible = false;
        nameLableVOICE.IsVisible = true;
        amountLableVOICE.IsVisible = true;

        // Same reset of the shared button's image as in DataButton_OnClicked.
        if (Settings.disableRecharge)
        {
            
            smsButton.Source = "smsunclicked.png";
        }
        else
        {
            zennodorButton.Source = "paselaunclicked.png";
        }
    }

    private void SmsButton_OnClicked(object sender, EventArgs e)
    {
        
        // The highlighted image for this tap is set in the branch below, not with these resets.
        dataButton.Source = "dataunclicked.png";
        voiceButton.Source = "voiceunclicked.png";
        buyButton.Source = "buyunclicked.png";
        speedTestButton.Source = "speedunclicked.png";
        showmaxButton.Source = "showmaxb.png";
        // The highlighted image goes on whichever of smsButton or zennodorButton is in use. Both
        // buttons are wired to this handler.
        if (Settings.disableRecharge)
        {
            // The two branches change different labels. With recharge disabled, only
            // amountLableSMS is hidden and nameLableSMS is left as it was. Otherwise, only
            // nameLableSMS is shown.
            amountLableSMS.IsVisible = false;
            smsButton.Source = "smsclicked.png";
        }
        else
        {
            nameLableSMS.IsVisible = true;
            zennodorButton.Source = "paselaclicked.png";
        }

        nameLableVOICE.IsVisible = false;
        amountLableVOICE.IsVisible = false;
        nameLableData.IsVisible = false;
        amountLableData.IsVisible = false;
        // This async void call is not awaited. The labels and images above are already updated
        // while the profile check is still running.
        CheckIfNewZennodorAccount();
    }

    /// <summary>
    /// Asks the service about the profile. When success is true, it goes straight to
    /// ShowProfilePage. Otherwise it asks for confirmation, and only the Subscribe choice leads to
    /// the same page. Cancel leaves the user here.
    /// </summary>
    public async void CheckIfNewZennodorAccount()
    {
        var endPoint = await _apiServices.GetCheckProfileTask();
        var check = endPoint;
        if (check.success)
        {
            string manufacturer = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;

            if (manufacturer == "HUAWEI")
            {
                if (version.Major <7)
                {
                    Microsoft.Maui.Controls.Application.Current.MainPage =
                        new NavigationPage(new ShowProfilePage());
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
            // DisplayAlert returns true for the accept button, which is "Subscribe", and false for
            // "Cancel".
            var result = await DisplayAlert("Subscribe to Zennodor?", "By clicking on the 'Subscribe' button, your Zennodor account will be created", "Subscribe","Cancel");
            if (result)
            {
                string manufacturer = DeviceInfo.Manufacturer;
                var version = DeviceInfo.Version;

                if (manufacturer == "HUAWEI")
                {
                    if (version.Major <7)
                    {
                        Microsoft.Maui.Controls.Application.Current.MainPage =
                            new NavigationPage(new ShowProfilePage());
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

        }
    }

    private void BuyButton_OnClicked(object sender, EventArgs e)
    { 
        // The clicked image stays until one of the panel buttons resets it to unclicked.
        buyButton.Source = "buyclicked.png";
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        // The balance is written to Settings before BuyPage is created. This reads vm, so it is
        // skipped when the page was built offline and vm is null.
        if (vm != null)
            Settings.CoreBalanceAmount = vm.TotalBalanceAmount.ToString();

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new BuyPage());
            }
            else
            {
                Navigation.PushAsync(new BuyPage());
            }
        }
        else
        {
            Navigation.PushAsync(new BuyPage());
        }
    }

    /// <summary>
    /// Highlights the speed-test image, then opens OklarPage with the same manufacturer and version
    /// routing.
    /// </summary>
    private void SpeedTestButton_OnClicked(object sender, EventArgs e)
    {
        speedTestButton.Source = "speedclicked.png";
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new OklarPage());
            }
            else
            {
                Navigation.PushAsync(new OklarPage());
                
            }
        }
        else
        {
            Navigation.PushAsync(new OklarPage());
        }
    }

    /// <summary>
    /// Every state of this button uses the same image name. It then opens ShowmaxPackagesPage with
    /// the shared routing.
    /// </summary>
    private void ShowmaxButton_OnClicked(object sender, EventArgs e)
    {
        showmaxButton.Source = "showmaxb.png";
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new ShowmaxPackagesPage());
            }
            else
            {
                Navigation.PushAsync(new ShowmaxPackagesPage());
            }
        }
        else
        {
            Navigation.PushAsync(new ShowmaxPackagesPage());
        }
    }

    private void lunchSmegaApp(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Opens the same RechargePage as Quick_OnClicked, but its EventArgs signature lets it be wired
    /// to click or tap events.
    /// </summary>
    private void AddQuckie(object sender, EventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        if (manufacturer == "HUAWEI")
        {
            if (version.Major <7)
            {
                Microsoft.Maui.Controls.Application.Current.MainPage =
                    new NavigationPage(new RechargePage());
            }
            else
            {
                Navigation.PushAsync(new RechargePage());
            }
        }
        else
        {
            Navigation.PushAsync(new RechargePage());
        }
    }
}

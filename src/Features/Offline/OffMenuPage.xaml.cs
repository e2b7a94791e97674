/*
 * Builds an offline menu of eight fixed entries, shows them in a list view and handles taps
 * according to each entry's title. Four entries carry a page type, which the tap handler creates
 * with Activator and pushes onto the navigation stack. The other four only open an external web
 * address in the browser. The page's binding context is an OffViewMOdel created in the
 * constructor.
 */
using FFImageLoading.Maui;

namespace VELVERO.Features.Offline;

using Models;

public partial class OffMenuPage : ContentPage
{
    //Public properties declaration
    public List<AppMenuItem> menuList { get; set; }
    public OffViewMOdel vm;

    public OffMenuPage()
    {
        menuList = new List<AppMenuItem>();
        InitializeComponent();
        OffLineHomeMenulistView.ItemsSource = menuList;
        //Non Subscriber menu items
        vm = new OffViewMOdel();
        // Entries with a TargetType are opened as pages. Each such type must derive from
        // ContentPage and have a public parameterless constructor, because the tap handler casts
        // the result of Activator.CreateInstance to ContentPage.
        var homeShopTab = new AppMenuItem()
        {
            Title = "Shops",
            Image = "offshop.png",
            TargetType = typeof(VELVERO.Features.Apps.StoreLocator.VELVERONewsPage)
        };
        var investorTab = new AppMenuItem()
        {
            Title = "Investor",
            Image = "offinvestor.png",
            TargetType = typeof(Apps.Investor.StocksPage)
        };
        var aboutUsTab = new AppMenuItem()
        {
            Title = "About",
            Image = "offabout.png",
            TargetType = typeof(About.AboutUsPage)
        };

        var contactUsTab = new AppMenuItem()
        {
            Title = "Contact us",
            Image = "offcallone.png",
            TargetType = typeof(Contact.ContactUsPage)
        };
        
        // The social and survey entries have no TargetType, so the tap handler matches them by
        // Title and opens a browser instead of a page.
        var facebookTab = new AppMenuItem()
        {
            Title = "Facebook",
            Image = "offfacebook.png",
        };
        var twitterTab = new AppMenuItem()
        {
            Title = "Twitter",
            Image = "offftwitter.png",
        };
        var instagramTab = new AppMenuItem()
        {
            Title = "Instagram",
            Image = "offinstagram.png",
        };

        var surveyTab = new AppMenuItem()
        {
            Title = "Survey",
            Image = "offsurvey.png",
           
        };
      
       
        // The list shows entries in the order they are added here, not the order they are declared
        // above: Shops, Investor, About, Contact us, Survey, Twitter, Instagram, Facebook.
        menuList.Add(homeShopTab);
        menuList.Add(investorTab);
        menuList.Add(aboutUsTab);
        menuList.Add(contactUsTab);
        menuList.Add(surveyTab);
        menuList.Add(twitterTab);
        menuList.Add(instagramTab);
        menuList.Add(facebookTab);

        OffLineHomeMenulistView.ItemsSource = menuList;
        BindingContext = vm;
    }

    private void OnBannerImageTapped(object sender, EventArgs e)
    {
    }

    
    /// <summary>
    /// Reads the tapped menu item from the sender's binding context and acts on its Title string.
    /// Renaming a Title in the constructor without changing the matching literal here leaves that
    /// entry doing nothing when tapped.
    /// </summary>
    private async void OffLineHomeMenulistView_OnItemTapped(object sender, TappedEventArgs e)
    {
        string manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        var item = (sender as VisualElement)?.BindingContext as AppMenuItem;
        if (item.Title == "Facebook")
        {
            await  Browser.Default.OpenAsync(new Uri("https://www.facebook.com/examplecompany/"));

        }

        if (item.Title == "Twitter")
        {
            await Browser.Default.OpenAsync(new Uri("https://twitter.com/examplecompany"));
        }

        if (item.Title == "Instagram")
        {
            await Browser.Default.OpenAsync(new Uri("https://www.instagram.com/examplecompany/"));
        }
        if (item.Title == "Survey")
        {
            await Browser.Default.OpenAsync(new Uri("https://survey.example/index.php/973947?lang=en"));
        }

        // These four titles must match exactly the entries that set TargetType, since this branch
        // instantiates item.TargetType directly.
        if (item.Title == "Shops" || item.Title=="Investor" || item.Title=="About" ||
            item.Title == "Contact us")
            
        {
            var ShopsPage = item.TargetType;   
            // For this manufacturer with an OS major version below 7, a new NavigationPage rooted
            // at the target replaces the whole app page instead of pushing. For example, version
            // 6.0 takes the replacement path and 7.0 pushes.
            if (manufacturer == "HUAWEI")
            {
                if (version.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage((ContentPage)Activator.CreateInstance(ShopsPage));
                }

                else
                {
                    await Navigation.PushAsync((ContentPage)Activator.CreateInstance(ShopsPage));//pushing new page
                }
                  
            }
            else
            {
                await Navigation.PushAsync((ContentPage) Activator.CreateInstance(ShopsPage)); //pushing new page
            }
                
            
        }

    }


   
}


/*
 * Shows the terms screen; its button swaps the app root for a fresh AppShell inside a
 * NavigationPage, and the back handler consumes every press.
 */
namespace VELVERO.Features.AppPreferences;

public partial class TermsPage : ContentPage
{
    public TermsPage()
    {
        InitializeComponent();
    }

    /// <summary>
    /// The new root page does not contain this page, so the user cannot go back to it.
    /// </summary>
    void ButtonOnclick(object sender, EventArgs e)
    {
        var profile = Application.Current;
        var navpage = new NavigationPage(new AppShell());
        profile.MainPage = navpage;
    }

    protected override bool OnBackButtonPressed()
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;

        var profile = Application.Current;

        // Only HUAWEI devices below major version 7 get the new root here. The match is exact and
        // case-sensitive.
        if (manufacturer == "HUAWEI")
        {
            if (version.Major < 7)
            {
                var navpage = new NavigationPage(new AppShell());
                profile.MainPage = navpage;
                return true;

            }
            else
            {
                return true;
            }
        }
        else
        {
            return true;
        }
    }
}

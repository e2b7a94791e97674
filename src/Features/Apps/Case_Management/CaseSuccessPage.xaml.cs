/*
 * Shows the new case's reference number and leads either to the case list or back to a fresh app
 * shell.
 */
namespace VELVERO.Features.Apps.Case_Management;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class CaseSuccessPage : ContentPage
{
    public CaseSuccessPage(string caseNumber)
    {
        InitializeComponent();
        // Must follow InitializeComponent, which creates the referenceNumber label from the XAML.
        referenceNumber.Text = caseNumber;
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        var deviceManufacturer = DeviceInfo.Manufacturer;
        var deviceVersion = DeviceInfo.Version;

        if (deviceManufacturer == "HUAWEI")
        {
            // On that manufacturer below major version 7, the case list replaces the main page
            // instead of being pushed.
            if (deviceVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new ShowCases());
            }
            else
            {
                await Navigation.PushAsync(new ShowCases());
            }   
            
        }
        else
            await Navigation.PushAsync(new ShowCases());
    }
    
    private void ButtonOnclick(object sender, EventArgs e)
    {
        
        // Replaces the whole navigation stack with a new root.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
}

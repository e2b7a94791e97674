/*
 * Builds a prefixed subscriber number from the entry, stores it in shared Settings, then asks the
 * service for a status string. An exact "true" fetches a subscriber record and opens its display
 * page only if that record has a subscriber number; any other status fetches a C1 record and opens
 * its page without a check. Every navigation uses the same device test: one manufacturer below
 * major version 7 replaces the app's main page with a new NavigationPage, while all others push
 * onto the current stack. returnKycObject applies that test to the swap page, built from the
 * number held in Settings.
 */
using VELVERO.Helpers;
using VELVERO.Models;
using VELVERO.Service;

namespace VELVERO.Features.KYC.SIMSWAP;

public partial class CheckKYCPage : ContentPage
{
    KYCSubscriberObject checkKyc;
    C1User checkKycC1;
    private ServiceApi _apiServices = new ServiceApi();
    public CheckKYCPage()
	{
		InitializeComponent();
	}

    private void subscriberNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {
       
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        string numbr = subcriberNumber.Text;
        // Kept in Settings so returnKycObject can build the swap page from it later; the lookups
        // below are passed the prefixed number directly.
        Settings.kycSubscriberNumber = "267" + numbr;

      string status = await _apiServices.CheckForKyc();
        // The comparison is exact and case-sensitive, so "True" or null goes to the C1 branch.
        if(status == "true")
        {
            checkKyc = await _apiServices.CheckKycSimSwapTask("267" + numbr);

            // If the record has no subscriber number, no page opens and the user stays here.
            if (checkKyc.subscriberNumber != null)
            {
                string manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
                var versionString = Microsoft.Maui.Devices.DeviceInfo.Version;


                if (manufacturer == "HUAWEI")
                {
                    // On version 6.0 the main page is replaced, so back navigation to this page is
                    // lost; on 7.0 the page is pushed.
                    if (versionString.Major < 7)
                    {

                        Application.Current.MainPage = new NavigationPage(new DisplayKYCPage(checkKyc));
                    }
                    else
                    {

                        await Navigation.PushAsync(new DisplayKYCPage(checkKyc));
                    }
                }
                else
                {


                    await Navigation.PushAsync(new DisplayKYCPage(checkKyc));
                }  
            }
        }
        else
        {
            checkKycC1 = await _apiServices.CheckKycC1SimSwapTask("267" + numbr);
            string manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
            var versionString = Microsoft.Maui.Devices.DeviceInfo.Version;


            if (manufacturer == "HUAWEI")
            {
                if (versionString.Major < 7)
                {

                    Application.Current.MainPage = new NavigationPage(new ShowC1KycPage(checkKycC1));
                }
                else
                {

                    await Navigation.PushAsync(new ShowC1KycPage(checkKycC1));
                }
            }
            else
            {


                await Navigation.PushAsync(new ShowC1KycPage(checkKycC1));
            }
        }
     
    }




    public async void returnKycObject()
    {
        string manufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var versionString = Microsoft.Maui.Devices.DeviceInfo.Version;


        if (manufacturer == "HUAWEI")
        {
            if (versionString.Major < 7)
            {

                Application.Current.MainPage = new NavigationPage(new SwapSimPage(Helpers.Settings.kycSubscriberNumber));
            }
            else
            {

                await Navigation.PushAsync( new SwapSimPage(Helpers.Settings.kycSubscriberNumber));
            }
        }
        else
        {


            await Navigation.PushAsync(new SwapSimPage(Helpers.Settings.kycSubscriberNumber));
        }
    }

}

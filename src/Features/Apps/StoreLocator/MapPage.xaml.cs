/*
 * Shows one store on a map: the constructor parses the store's coordinate strings into doubles,
 * then centres the map there and adds a pin labelled with its name and phone number. Tapping a
 * number opens the phone dialer, and the back button is handled specially on some devices.
 */
using VELVERO.Models;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Controls.Maps;
using Microsoft.Maui.Maps;
using Microsoft.Maui.Devices.Sensors;
using System.Globalization;

namespace VELVERO.Features.Apps.StoreLocator;

public partial class MapPage : ContentPage
{
    private double negativeNumber;
    private double positiveNumber;
    private double latitude;
    private double longitude;
    private Store Mylocation;
    public MapPage(Store location)
    {
        InitializeComponent();
        BindingContext = location;
        Title = location.name;
        Mylocation = location;
        // Fixing '-' as the sign and '.' as the decimal separator makes parsing independent of
        // device culture, so "-33.86" gives -33.86. If parsing fails, TryParse yields 0, so the
        // map falls back to 0,0.
        NumberFormatInfo format = new NumberFormatInfo();
        format.NegativeSign = "-";
        format.NumberNegativePattern = 1;
        format.NumberDecimalSeparator = ".";
        double.TryParse(location.lattitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, format, out negativeNumber);
        double.TryParse(location.longitude, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, format, out positiveNumber);
        latitude = negativeNumber;
        longitude = positiveNumber;
        PlotMap();
    }
    public async void PlotMap()
    {
        // Centres the view on the store with a one-mile radius.
        MyMap.MoveToRegion(MapSpan.FromCenterAndRadius(new Location(latitude, longitude), Distance.FromMiles(1)));

        Location mylocation = new Location(latitude, longitude);
        Microsoft.Maui.Controls.Maps.Pin mylocationpin = new Microsoft.Maui.Controls.Maps.Pin
        {
            Type = PinType.Place,
            Location = mylocation,
            Label = Mylocation.name,
            Address = "Call: " + Mylocation.contactNo
        };
        this.MyMap.Pins.Add(mylocationpin);
    }
    protected override bool OnBackButtonPressed()
    {
        string manufacturer;
        Version osVersion;
        manufacturer = DeviceInfo.Manufacturer;
        osVersion = DeviceInfo.Version;
        // On "HUAWEI" devices with OS major version below 7, the main page is replaced with a new
        // AppShell and true consumes the press; otherwise default handling runs and false is
        // returned.
        if (manufacturer == "HUAWEI")
        {
            if (osVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
                return true;
            }
            base.OnBackButtonPressed();
            return false;
        }
        else
        {
            base.OnBackButtonPressed();
            return false;
        }
    }
    void callTappedNumber(object sender, System.EventArgs e)
    {
        // The tap parameter carries the number; dialer errors are caught and ignored, so a failed
        // tap does nothing.
        object param = ((TappedEventArgs)e).Parameter;
        try
        {
            // Open the specified phone number with the common phone dialer.
            PhoneDialer.Open(param.ToString());
        }
        catch (ArgumentNullException ex)
        {
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
        }
    }
}

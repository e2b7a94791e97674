/*
 * Code-behind for a bill payment page that gates its pay button on two conditions: the terms tick
 * image and an entered amount of at least 5 pula. The amount handler stores each new text in a
 * shared field, which the tick handler later parses. Both handlers set payBtn.IsEnabled from the
 * tick state and the amount. The tick state is kept only in the image source and read back through
 * its string form, "File: " followed by the file name. Leaving the page either swaps or pushes
 * pages, with a separate path for Huawei devices below major version 7.
 */
using VELVERO.Features.AppPreferences;
using VELVERO.Features.Shop.Postpaid.Mobile.ViewModels;
using CommunityToolkit.Maui.Core.Extensions;
using Microcharts;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Layouts;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using CommunityToolkit.Maui.Views;
using System.Globalization;
using Microsoft.Maui.Devices;
using System;

namespace VELVERO.Features.Shop.Postpaid.Mobile;

public partial class StartPaymentPage : ContentPage
{
    public PayBillViewModel ViewModel;
    public StartPaymentPage()
    {
        InitializeComponent();  
        ViewModel = new PayBillViewModel();
        // The view model is also the binding context, so the page's XAML bindings resolve against
        // this same instance.
        BindingContext = ViewModel;        
        // Starts unticked, so the first tap on the agreement switches it to Selected.
        agreementImage.Source = "NotSelected.png";

    }  
    /// <summary>
    /// Last text seen by the amount entry's change handler; OnAgreedTapped parses this rather than
    /// reading the entry, and it stays null until the text first changes.
    /// </summary>
    public string enterdAmount;
    private void OnAgreedTapped(object sender, EventArgs e)
    {
        // Any source other than the unticked file counts as ticked, so this tap unticks; when the
        // entry is empty the button state is left as it was.
        if (agreementImage.Source.ToString() != "File: NotSelected.png")
        {
            agreementImage.Source = "NotSelected.png";
            if (!string.IsNullOrEmpty(EnterOwnAmountPayment.Text))
            {
                // Parses the last text seen by the amount handler with the invariant culture, so
                // "5.50" reads as 5.5 whatever the device locale; text that does not parse counts
                // as below the minimum.
                if (double.TryParse(enterdAmount, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var amount) && amount >= 5)
                {
                    // Untick keeps the button disabled even when the amount is at least 5, so
                    // payment stays gated by the terms tick on this path.
                    payBtn.IsEnabled = false;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    payBtn.IsEnabled = false;
                }
            }
        }
        else
        {
            // Ticking enables the button only when the stored amount parses to 5 or more. For
            // example, "12.5" enables it, while "4" or "abc" shows the alert and disables it.
            agreementImage.Source = "Selected.png";
            if (!string.IsNullOrEmpty(EnterOwnAmountPayment.Text))
            {
                if (double.TryParse(enterdAmount, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var amount) && amount >= 5)
                {
                    payBtn.IsEnabled = true;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    payBtn.IsEnabled = false;
                }
            }
        }
    }
    private void ViewTermsTapped(object sender, EventArgs e)
    {
        var dev = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        // Huawei devices below major version 7 make a new navigation root holding the terms page,
        // which drops the current stack; all other devices push the terms page onto the current
        // stack.
        if (dev == "HUAWEI")
        {
            if (ver.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new TermsPage());
            }
            else
            { Navigation.PushAsync(new TermsPage()); }
        }
        else
        { Navigation.PushAsync(new TermsPage()); }
    }

    /// <summary>
    /// Returning true in every branch consumes the hardware back press, so the default pop never
    /// happens; only older Huawei devices also reset to a fresh AppShell.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        var dev = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        if (dev == "HUAWEI")
        {
            if (ver.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
            }
            else
            { return true; }
        }
        else
        { return true; }
        return true;
    }
    
    private void EnterOwnAmountRecharge_OnTextChanged(object sender, TextChangedEventArgs e)
    {
    }

 
    private void ButtonOnclick(object sender, EventArgs e)
    {
        // Setting MainPage to a new AppShell inside a NavigationPage discards this page and its
        // navigation stack.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }
    private void EnterOwnAmountPayment_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Stored first so a later tap on the agreement sees the latest text.
        enterdAmount = e.NewTextValue;
        // A null source is reset to unticked; because the tick string is then the unticked file,
        // neither check below passes and the button ends disabled.
        if (agreementImage.Source == null)
        {
            agreementImage.Source = "NotSelected.png";
            var tickImage = agreementImage.Source.ToString();
            payBtn.IsEnabled = false;

            if (!string.IsNullOrEmpty(e.OldTextValue) && e.NewTextValue.Length >= 1 && tickImage == "File: Selected.png")
            {
                if (double.Parse(e.OldTextValue, CultureInfo.InvariantCulture) >= 5)
                {
                    payBtn.IsEnabled = true;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    payBtn.IsEnabled = false;
                }
            }
            if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1 && tickImage == "File: Selected.png")
            {
                if (double.Parse(e.NewTextValue, CultureInfo.InvariantCulture) >= 5)
                {
                    payBtn.IsEnabled = true;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    payBtn.IsEnabled = false;
                }
            }
        }
        else
        {
            var tickImage = agreementImage.Source.ToString();
            // The button is disabled first, then the old-text check and the new-text check may
            // re-enable it, with the new text deciding last. With the box ticked, old "4" and new
            // "45" fails the first check silently and enables on the second; old "10" and new "3"
            // enables, then alerts and disables.
            payBtn.IsEnabled = false;

            // Clearing the entry makes NewTextValue empty, so both checks skip and the button
            // stays disabled.
            if (!string.IsNullOrEmpty(e.OldTextValue) && e.NewTextValue.Length >= 1 && tickImage == "File: Selected.png")
            {
                if (double.TryParse(e.OldTextValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var oldAmount) && oldAmount >= 5)
                {
                    payBtn.IsEnabled = true;
                }
                else
                {
                    payBtn.IsEnabled = false;
                }
            }
            if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1 && tickImage == "File: Selected.png")
            {
                if (double.TryParse(e.NewTextValue, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var newAmount) && newAmount >= 5)
                {
                    payBtn.IsEnabled = true;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    payBtn.IsEnabled = false;
                }
            }
        }
    }
}

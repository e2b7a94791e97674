/*
 * Lets a user buy prepaid electricity by entering an amount, a meter number and a contact number,
 * ticking an agreement, and then paying. The pay button is enabled only when the amount parses to
 * at least 5 and the agreement is ticked. The tick state is held only in the agreement image's
 * source, and the amount text is copied into enteredAmount on each change. Paying first runs a
 * trial vend to fetch and confirm the customer name. It then submits the credit vend and routes to
 * a card page or a SMEGA page, depending on the chosen payment method.
 */
using System;
using System.Globalization;
using VELVERO.Features.AppPreferences;
using VELVERO.Features.Apps.Showmax;
using VELVERO.Features.SMEGA;
using VELVERO.Models;
using VELVERO.Service;
using CommunityToolkit.Maui.Views;
using Device = Microsoft.Maui.Controls.Device;
using DeviceInfo = Microsoft.Maui.Devices.DeviceInfo;

namespace VELVERO.Features.Shop.Prepaid.Electricity;


public partial class CreditVendPage : ContentPage
{
    /// <summary>
    /// Last amount text seen by the amount handler; the agreement toggle parses this copy rather
    /// than reading the entry again.
    /// </summary>
    public String enteredAmount;
    private ServiceApi _apiServices;
    public CreditVendPage()
    {
        InitializeComponent();
        // Starts unticked. The tick checks compare the source's string form with "File:
        // NotSelected.png", so this file name and those comparisons must stay in step.
        agreementImage.Source = "NotSelected.png";
        _apiServices = new ServiceApi();
    }

    private void ViewTermsTapped(object sender, EventArgs e)
    {
        var model = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        // Huawei devices with a major OS version below 7 get the terms page as a new root page
        // instead of a push, which discards the current navigation stack.
        if (model == "HUAWEI")
        {
            if (version.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new TermsPage());
            }
            else
            {
                this.Navigation.PushAsync(new TermsPage());
            }
        }
        else
        {
            this.Navigation.PushAsync(new TermsPage());
        }
    }

    private void OnAgreedTapped(object sender, EventArgs e)
    {
        if (agreementImage.Source.ToString() != "File: NotSelected.png")
        {
            agreementImage.Source = "NotSelected.png";
            if (EnterOwnAmountPayment.Text != null)
            {
                // The amount is re-checked on every toggle. Unticking disables the button even
                // when the amount is valid.
                if (Double.TryParse(enteredAmount, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var amount) && amount >= 5)
                {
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
            agreementImage.Source = "Selected.png";
            if (EnterOwnAmountPayment.Text != null)
            {
                // Example: "1,000.50" parses to 1000.5 under invariant culture with thousands
                // allowed, so it passes; "4.99" fails and shows the alert.
                if (Double.TryParse(enteredAmount, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var amount) && amount >= 5)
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

    private void EnterMeterAmountPaymentOnTextChanged(object sender, EventArgs e)
    {
    }

    private void EnterOwnAmountPaymentOnTextChanged(object sender, EventArgs e)
    {
         enteredAmount = EnterOwnAmountPayment.Text;
        // Runs on every keystroke, so typing "10" shows the alert after the "1" before reaching a
        // valid value; empty text also fails the parse.
        if (Double.TryParse(enteredAmount, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var amount) && amount >= 5)
        {
            // A valid amount enables paying only if the agreement is already ticked.
            payBtn.IsEnabled = agreementImage.Source.ToString() != "File: NotSelected.png";
        }
        else
        {
            Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
            payBtn.IsEnabled = false;
        }
    }

    private void ButtonOnclick(object sender, EventArgs e)
    {
        // Replaces the whole main page with a fresh shell, dropping this page and its stack.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private async void PayButtonClicked(object sender, EventArgs e)
    {
        var amount = EnterOwnAmountPayment.Text;
        var phoneNumber = EnterMeterNumberPayment.Text;
        // The trial vend is sent with the meter number; a non-empty errorMessage stops the flow
        // before any payment is made.
        var response = await _apiServices.TrialVendAsync(phoneNumber, amount);
        if (!string.IsNullOrEmpty(response.errorMessage))
        {
            await Application.Current.MainPage.DisplayAlert("Error", response.errorMessage, "Back");
            return;
        }

        var result = await Application.Current.MainPage.DisplayAlert("Success",
            "Confirm: "+ response.customerName.Trim(), "Proceed", "Back");
        if (result)
        {
            // Not awaited, since the method is async void; it reports its own errorMessage, and
            // this handler does not wait for it to finish.
            MakePrepaidElectricityPayment();
        }
    }
    
    public async void MakePrepaidElectricityPayment()
    {
        // A payment method must be selected; its ToString value is sent and also picks the route
        // below.
        var request = new CreditVendRequest
        {
            Amount = EnterOwnAmountPayment.Text,
            PaymentType = SelectPaymentMethod.SelectedItem.ToString(),
            MeterNumber = EnterMeterNumberPayment.Text,
            ContactNumber = EnterContactNumberPayment.Text
        };
        var response = await _apiServices.PayPrepaidElectricity(request);
        if (!string.IsNullOrEmpty(response.errorMessage))
        {
            await Application.Current.MainPage.DisplayAlert("Error", response.errorMessage, "Back");
            return;
        }

        // Only the exact string "CARD" goes to card payment; any other method goes to SMEGA with
        // the paymentRequestId.
        if (request.PaymentType == "CARD")
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                // Pops the current modal, then pushes the card page for the returned url, both
                // queued on the main thread.
                Application.Current.MainPage.Navigation.PopModalAsync();
                Application.Current.MainPage.Navigation.PushModalAsync(
                    new NavigationPage(new CardPaymentPage(response.url)));
            });
        }
        else
        {
            var model = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;
            if (model == "HUAWEI")
            {
                // Same Huawei rule as the terms link: older versions replace the root page instead
                // of pushing.
                if (version.Major < 7)
                {
                    Application.Current.MainPage =
                        new NavigationPage(new PayWithSmega(response.paymentRequestId));
                }
                else
                {
                    await Application.Current.MainPage.Navigation.PushAsync(new PayWithSmega(
                            response.paymentRequestId
                        )
                    );
                }
            }
            else
            {
                await Application.Current.MainPage.Navigation.PushAsync(
                    new PayWithSmega(
                        response.paymentRequestId
                    )
                );
            }
        }
    }

    private void EnterContactNumberPaymentTextChanged(object sender, TextChangedEventArgs e)
    {
        
    }
}

/*
 * Code-behind for a mobile airtime recharge page with two routes. One route redeems a 16-character
 * voucher. The other pays an entered amount by a chosen payment method, for the user's own number
 * or for another number. Text-change and tap handlers decide which buttons are visible or enabled.
 * The agreement tick, stored only as the image shown in agreementImage, and enterdAmount, the last
 * amount typed, are shared between the amount handler and the agreement handler. Click handlers
 * build a QuickRecharge request, send it through ServiceApi, and then navigate or show an alert
 * based on the result.
 */
using VELVERO.Models;
using VELVERO.Service;
using ZXing.Net.Maui.Controls;

namespace VELVERO.Features.Shop.Prepaid.Mobile;

using ViewModels;

public partial class RechargePage
{
    /// <summary>
    /// Set as the BindingContext in the constructor, so the payment-method error flag and text
    /// written here reach the XAML bindings.
    /// </summary>
    public RechargeViewModel ViewModel;
    private readonly ServiceApi _apiServices;
    /// <summary>
    /// Latest text of the amount entry, written on every change so OnAgreedTapped can re-check the
    /// minimum when the tick changes.
    /// </summary>
    public string enterdAmount;

    public RechargePage()
    {
        _apiServices = new ServiceApi();
        InitializeComponent();
        
        // Bindings and handlers share this one view model instance.
        BindingContext = ViewModel = new RechargeViewModel();

        // Start state: the voucher box is empty so Scan shows instead of Recharge, the agreement
        // is unticked, and the other-number fields stay hidden until the switch is toggled.
        RechargeButton.IsVisible = false;
        ScanVoucherBtn.IsVisible = true;
        agreementImage.Source = "NotSelected.png";
        RechargeNumberLabel.IsVisible = false;
        RechargeNumberTextBox.IsVisible = false;
    }

    private async void Button_OnClicked(object sender, EventArgs e)
    {
        // With no method picked, the label under the picker says so and nothing is sent.
        ViewModel.PaymentMethodHasError = selectPaymentMethod.SelectedItem == null;
        if (ViewModel.PaymentMethodHasError)
        {
            ViewModel.PaymentMethodErrorText = "Please select a payment method";
            return;
        }

        // rechargeNumber is sent only while the switch shows the other-number box; otherwise it is
        // null.
        var quicky = new QuickRecharge()
        {
            amount = EnterOwnAmountRecharge.Text,
            rechargeNumber = RechargeNumberTextBox.IsVisible ? RechargeNumberTextBox.Text : null,
            paymentType = selectPaymentMethod.SelectedItem.ToString()
        };

        NoChallengeCard getResult = await _apiServices.QuickRechargeTask(quicky);

        if (getResult.success)
        {
            // A card payment pops the current modal and opens the page for the returned url as a
            // new modal; this runs on the main thread.
            if (quicky.paymentType == "CARD")
            {
                Device.BeginInvokeOnMainThread(() =>
                {
                    Navigation.PopModalAsync();
                    Navigation.PushModalAsync(new NavigationPage(new QuikRechargePage(getResult.url)));
                });
            }
            else
            {
                var deviceManufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
                var devicePlatform = Microsoft.Maui.Devices.DeviceInfo.Version;

                // For other payment types, the page is opened with the returned paymentRequestId.
                // On the checked manufacturer with OS major version below 7, it replaces MainPage
                // instead of being pushed.
                if (deviceManufacturer == "HUAWEI")
                {
                    if (devicePlatform.Major < 7)
                    {
                        Application.Current.MainPage = new NavigationPage(
                            new SMEGA.PayWithSmega(getResult.paymentRequestId)
                        );
                    }
                    else
                    {
                        await Navigation.PushAsync(new SMEGA.PayWithSmega(getResult.paymentRequestId));
                    }
                }
                else
                {
                    await Navigation.PushAsync(new SMEGA.PayWithSmega(getResult.paymentRequestId));
                }
            }
        }
        else
        {
            await Application.Current.MainPage.DisplayAlert("Verification failed, try again", "Failure", "Ok");
        }
    }

    private async void Scan_OnClicked(object sender, EventArgs e)
    {
        var camera = new CameraBarcodeReaderView();
        var deviceManufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var devicePlatform = Microsoft.Maui.Devices.DeviceInfo.Version;
    }

    private void VoucherNumber_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        // Holds the image source text but is not read again in this handler.
        var SourceString = agreementImage.Source.ToString();

        // If old and new text are both empty, Recharge stays hidden and Scan shows.
        if (!(string.IsNullOrEmpty(e.OldTextValue) && string.IsNullOrEmpty(e.NewTextValue)))
        {
            // Clearing the box (old non-empty, new empty) goes to the else branch and brings Scan
            // back; any other edit shows Recharge.
            if (!(e.OldTextValue != "" && e.NewTextValue == ""))
            {
                RechargeButton.IsVisible = true;
                ScanVoucherBtn.IsVisible = false;

                // The old length is checked first and the new length second, so the new text wins.
                // Typing the 16th character gives old 15 (disabled), then new 16 (enabled).
                if (!string.IsNullOrEmpty(e.OldTextValue))
                {
                    if (e.OldTextValue.Length == 16)
                    {
                        RechargeButton.IsEnabled = true;
                    }
                    else
                    {
                        RechargeButton.IsEnabled = false;
                    }
                }

                if (!string.IsNullOrEmpty(e.NewTextValue))
                {
                    if (e.NewTextValue.Length == 16)
                    {
                        RechargeButton.IsEnabled = true;
                    }
                    else
                    {
                        RechargeButton.IsEnabled = false;
                    }
                }
            }
            else
            {
                RechargeButton.IsVisible = false;
                ScanVoucherBtn.IsVisible = true;
            }
        }
        else
        {
            RechargeButton.IsVisible = false;
            ScanVoucherBtn.IsVisible = true;
        }
    }

    private async void voucherRecharge_OnClicked(object sender, EventArgs e)
    {
        // The voucher number travels in the request's amount field.
        var checkVoucherRecharge = new QuickRecharge()
        {
            amount = VoucherNumber.Text,
        };

        VoucherRechargeResult getResult = await _apiServices.QuickVoucherRechargeTask(checkVoucherRecharge);

        // Both outcomes get an alert: the processing message when wasRechargePerformed is true,
        // and the incorrect-voucher message when it is false.
        if (getResult.wasRechargePerformed)
        {
            await Application.Current.MainPage.DisplayAlert("Success",
                "Your voucher recharge is being processed! You will receive an sms confirmation shortly", "ok");
        }

        if (!getResult.wasRechargePerformed)
        {
            await Application.Current.MainPage.DisplayAlert("Error",
                "The voucher number you entered is incorrect!", "ok");
        }
    }

    private void EnterOwnAmountRecharge_OnTextChanged(object sender, TextChangedEventArgs e)
    {
        var SourceString = agreementImage.Source.ToString();
        enterdAmount = e.NewTextValue;
        // The pay button is disabled first and enabled again only when the checks below pass.
        nonVoucherAirtimeBtn.IsEnabled = false;

        // Checks run only while the agreement image is Selected.png; a file image source prints as
        // "File: Selected.png". The old text is checked first, and the new text, checked after it,
        // decides.
        if (!string.IsNullOrEmpty(e.OldTextValue) && e.NewTextValue.Length >= 1 && SourceString == "File: Selected.png")
        {
            if (!Double.TryParse(e.OldTextValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double inputAmount))
            {
                nonVoucherAirtimeBtn.IsEnabled = false;
            }
            else if (inputAmount >= 5)
            {
                nonVoucherAirtimeBtn.IsEnabled = true;
            }
            else
            {
                nonVoucherAirtimeBtn.IsEnabled = false;
            }
        }

        if (!string.IsNullOrEmpty(e.NewTextValue) && e.NewTextValue.Length >= 1 && SourceString == "File: Selected.png")
        {
            // Parsing uses the invariant culture with NumberStyles.Float. "5" or "12.50" enables
            // the button, "4.5" shows the minimum alert and disables it, and "5,5" fails to parse
            // and disables it without an alert.
            if (!Double.TryParse(e.NewTextValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double inputAmount))
            {
                nonVoucherAirtimeBtn.IsEnabled = false;
            }
            else if (inputAmount >= 5)
            {
                nonVoucherAirtimeBtn.IsEnabled = true;
            }
            else
            {
                Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                nonVoucherAirtimeBtn.IsEnabled = false;
            }
        }
    }

    protected override bool OnBackButtonPressed()
    {
        var deviceManufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var devicePlatform = Microsoft.Maui.Devices.DeviceInfo.Version;

        // On the checked manufacturer with OS major version below 7, MainPage is reset to a fresh
        // AppShell. Returning true marks the back press as handled. Elsewhere the base handling
        // runs and false is returned.
        if (deviceManufacturer == "HUAWEI")
        {
            if (devicePlatform.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
                return true;
            }
            else
            {
                base.OnBackButtonPressed();
                return false;
            }
        }
        else
        {
            base.OnBackButtonPressed();
            return false;
        }
    }

    void ButtonOnclick(object sender, EventArgs e)
    {
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private void OnAgreedTapped(object sender, EventArgs e)
    {
        // Tapping flips the tick between NotSelected.png and Selected.png. The button state is
        // recomputed only when both the entry text and enterdAmount are non-empty.
        if (agreementImage.Source.ToString() != "File: NotSelected.png")
        {
            agreementImage.Source = "NotSelected.png";
            if (!string.IsNullOrEmpty(EnterOwnAmountRecharge.Text) && !string.IsNullOrEmpty(enterdAmount))
            {
                // Unticking always leaves the button disabled. The alert appears only when the
                // stored amount is below 5 or not a number.
                if (Double.TryParse(enterdAmount, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double checkCounter) && checkCounter >= 5)
                {
                    nonVoucherAirtimeBtn.IsEnabled = false;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    nonVoucherAirtimeBtn.IsEnabled = false;
                }
            }
        }
        else
        {
            agreementImage.Source = "Selected.png";
            if (!string.IsNullOrEmpty(EnterOwnAmountRecharge.Text) && !string.IsNullOrEmpty(enterdAmount))
            {
                // Ticking enables the button when enterdAmount parses to 5 or more; otherwise it
                // shows the minimum alert and keeps the button disabled.
                if (Double.TryParse(enterdAmount, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double checkCounter) && checkCounter >= 5)
                {
                    nonVoucherAirtimeBtn.IsEnabled = true;
                }
                else
                {
                    Application.Current.MainPage.DisplayAlert("", "Enter a minimum of 5 pula", "ok");
                    nonVoucherAirtimeBtn.IsEnabled = false;
                }
            }
        }
    }

    private void ViewTermsTapped(object? sender, EventArgs e)
    {
        var deviceManufacturer = Microsoft.Maui.Devices.DeviceInfo.Manufacturer;
        var devicePlatform = Microsoft.Maui.Devices.DeviceInfo.Version;


        // Terms are shown on the same navigation rule as the payment page: the MainPage is
        // replaced on the checked manufacturer below OS major version 7, and pushed everywhere
        // else.
        if (deviceManufacturer == "HUAWEI")
        {
            if (devicePlatform.Major < 7)
            {
                Application.Current.MainPage =
                    new NavigationPage(new AppPreferences.TermsPage());
            }
            else
            {
                Navigation.PushAsync(new AppPreferences.TermsPage());
            }
        }
        else
        {
            Navigation.PushAsync(new AppPreferences.TermsPage());
        }
    }

    private void EnterOwnAmountPayment_OnTextChanged(object? sender, TextChangedEventArgs e)
    {
    }

    private void SwitchOthers_OnToggled(object? sender, ToggledEventArgs e)
    {
        // The label and entry for another number are shown while the switch is on and hidden when
        // it is off; Button_OnClicked reads the entry's visibility to decide whether to send it.
        if (e.Value == true)
        {
            RechargeNumberLabel.IsVisible = true;
            RechargeNumberTextBox.IsVisible = true;
        }

        if (!(e.Value == true))
        {
            RechargeNumberLabel.IsVisible = false;
            RechargeNumberTextBox.IsVisible = false;
        }
    }
}

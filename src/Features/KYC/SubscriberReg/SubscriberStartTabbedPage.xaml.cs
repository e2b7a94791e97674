/*
 * Subscriber registration page that shows different identity fields depending on the chosen
 * nationality and moves on to the next form. The constructor binds a SubscriberBioViewModel and
 * starts with the Omang and passport fields hidden. The nationality picker then switches between a
 * Botswana layout and a foreigner layout, and tap handlers reveal date labels and pickers. The two
 * buttons check a save flag on the shared view model before navigating.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VELVERO.Features.KYC.ViewModels;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Mopups.Services;
namespace VELVERO.Features.KYC.SubscriberReg;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class SubscriberStartTabbedPage : ContentPage
{
    private SubscriberBioViewModel vm;
    public SubscriberStartTabbedPage()
	{
        // The view model is kept in a field as well as set as the binding context, because the
        // button handlers read its save flags.
        BindingContext = vm = new SubscriberBioViewModel();
        InitializeComponent();
        // These assignments come after InitializeComponent, which is what creates the named
        // elements.
        SubscriberOmang.IsVisible = false;
        OmangExpiryLayout.IsVisible = false;
        expiryDateLabelHide.IsVisible = true;
        expiryDateLabel.IsVisible = false;
        SubscriberWorkPermitNumber.IsVisible = false;
        SubscriberResidentPermitNumber.IsVisible =false;
        SubscriberPassport.IsVisible = false;

        PassportDueDateLayout.IsVisible = false;
        PassportDueDateGrid.IsVisible = false;
        PassportExpiryDateLayout.IsVisible = false;
        PassportExpiryDateGrid.IsVisible = false;
        
       

        DateofBirthShow.IsVisible = false;
        DateofBirthLabelHide.IsVisible = true;


    }
    private void ButtonOnclick(object sender, EventArgs e)
    {
    }
    async void Button_OnClicked(object sender, EventArgs e)
    {
        var man = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
            // When the flag is false the click does nothing and shows no message.
            if (vm.canExecuteSave)
            {
                // On a Huawei device with major version below 7, such as 6.0, the next form
                // becomes a new root NavigationPage, which replaces the current stack. At version
                // 7.0 or above, and on every other manufacturer, the form is pushed onto the
                // existing stack.
                if (man == "HUAWEI")
                {
                    if (ver.Major < 7)
                    {
                        var newpage = new Subscriberform2Page();
                        Application.Current.MainPage = new NavigationPage(newpage);
                    }
                    else
                    {
                        await Navigation.PushAsync(new Subscriberform2Page());
                    }
                }
                else
                {
                    await Navigation.PushAsync(new Subscriberform2Page());
                }
            }
        
    }

    private void GestureRecognizer_Tapped(object sender, EventArgs e)
    {

    }

    private void SubscriberNationality_OnSelectionChanged(object sender, EventArgs e)
    {
        // No selection gives a null country, which falls through to the foreigner layout.
        Country ThisCountry = subscriberNationality.SelectedItem as Country;
            if (ThisCountry?.Name == "Botswana")
            {
                ShowMotswana();
            }
            else
            {
                showForgeiner();
            }
        
      

    }

    /// <summary>
    /// Foreigner layout: shows the work permit, resident permit, passport number and both passport
    /// date sections, and hides the Omang fields. Both Omang expiry labels are hidden here, unlike
    /// in ShowMotswana, where the placeholder stays visible.
    /// </summary>
    void showForgeiner()
    {
        SubscriberOmang.IsVisible = false;
        OmangExpiryLayout.IsVisible = false;
        SubscriberWorkPermitNumber.IsVisible = true;
        expiryDateLabelHide.IsVisible = false;
        expiryDateLabel.IsVisible = false;
        SubscriberResidentPermitNumber.IsVisible =true;
        SubscriberPassport.IsVisible = true;

        PassportDueDateLayout.IsVisible = true;
        PassportDueDateGrid.IsVisible = true;
        PassportExpiryDateLayout.IsVisible = true;
        PassportExpiryDateGrid.IsVisible = true;


        // Date of birth returns to its placeholder on every nationality change, so a picker that
        // was already revealed collapses again.
        DateofBirthShow.IsVisible = false;
        DateofBirthLabelHide.IsVisible = true;

    }
    /// <summary>
    /// Botswana layout, matching the constructor's starting visibility.
    /// </summary>
    void ShowMotswana()
    {
        SubscriberOmang.IsVisible = true;
        OmangExpiryLayout.IsVisible = true;
        SubscriberWorkPermitNumber.IsVisible = false;
        SubscriberResidentPermitNumber.IsVisible = false;
        expiryDateLabelHide.IsVisible = true;
        expiryDateLabel.IsVisible = false;
        SubscriberPassport.IsVisible = false;

        PassportDueDateLayout.IsVisible = false;
        PassportDueDateGrid.IsVisible = false;
        PassportExpiryDateLayout.IsVisible = false;
        PassportExpiryDateGrid.IsVisible = false;


        DateofBirthShow.IsVisible = false;
        DateofBirthLabelHide.IsVisible = true;

    }

    /// <summary>
    /// Swaps the Omang expiry placeholder for the real expiry label.
    /// </summary>
    private void OmangExpiryDateGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        expiryDateLabelHide.IsVisible = false;
        expiryDateLabel.IsVisible = true;
    }

    private void PassportDueDateGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // On WinUI the tap does nothing; on other platforms it gives focus to the passport due
        // date picker.
        if (Device.RuntimePlatform != "WinUI")
        {
            PassportDueDate_Picker.Focus();
        }
    }

    private void PassportExpiryDateGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if (Device.RuntimePlatform != "WinUI")
        {
            PassportExpiryDate_Picker.Focus();
        }
    }

    async void Button_CompanyOnClicked(object sender, EventArgs e)
    {

        var man = DeviceInfo.Manufacturer;
        var ver = DeviceInfo.Version;
        // Same flow as the individual button, but gated by the company save flag and leading to
        // CompanyContactPage.
        if (vm.canExecuteSaveCompany == true)
        {

            if (man == "HUAWEI")
            {
                if (ver.Major < 7)
                {
                    var newpage = new CompanyContactPage();
                    Application.Current.MainPage = new NavigationPage(newpage);

                }
                else
                {
                    await Navigation.PushAsync(new CompanyContactPage());
                }
            }
            else { await Navigation.PushAsync(new CompanyContactPage()); }
        }


    }
    /// <summary>
    /// Reveals the date of birth picker in place of its placeholder until the nationality changes
    /// again.
    /// </summary>
    private void DateTapGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        DateofBirthShow.IsVisible = true;
        DateofBirthLabelHide.IsVisible = false;
    }

    private void DatePicker_DateSelected(object sender, DateChangedEventArgs e)
    {

    }
}

/*
 * Collects subscriber contact and identity details on a page bound to a fresh
 * SubscriberBioViewModel, and shows only the identity fields that fit the chosen nationality. The
 * nationality handler switches between two groups of controls: Omang fields for Botswana, and
 * passport and permit fields for everyone else. Tapping a date label opens its picker, except on
 * WinUI. The button moves on to UploadCompanyCertPage only when the view model's canExecuteSave
 * flag is true.
 */
using System;
using System.Linq;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using VELVERO.Features.KYC.ViewModels;

namespace VELVERO.Features.KYC.SubscriberReg;

public partial class CompanyContactPage : ContentPage
{
    /// <summary>
    /// The same instance is the page's BindingContext and the source of canExecuteSave in
    /// Button_OnClicked.
    /// </summary>
    SubscriberBioViewModel vm;
    public CompanyContactPage()
    {
        // The binding context is set before InitializeComponent, so bindings declared in the XAML
        // resolve against vm as soon as they are created.
        BindingContext = vm = new SubscriberBioViewModel();
        InitializeComponent();
        // Both identity groups start hidden, and stay hidden until the nationality picker raises
        // its first selection change.
        SubscriberOmang.IsVisible = false;
        OmangExpiryLayout.IsVisible = false;
        OmangDateGrid.IsVisible = false;
        SubscriberWorkPermitNumber.IsVisible = false;
        SubscriberResidentPermitNumber.IsVisible = false;
        SubscriberPassport.IsVisible = false;
        PassportDueDateLayout.IsVisible = false;
        PassportDueDateGrid.IsVisible = false;
        PassportExpiryDateLayout.IsVisible = false;
        PassportExpiryDateGrid.IsVisible = false;
        
    }
    private void SubscriberNationality_OnSelectionChanged(object sender, EventArgs e)
    {
        // No selection or any country other than "Botswana" shows the foreigner fields.
        if ((subscriberNationality.SelectedItem as VELVERO.Models.Country)?.Name == "Botswana")
        {
            ShowMotswana();
        }
        else
        {
            showForgeiner();
        }
    }
    /// <summary>
    /// The same ten controls as ShowMotswana, set to the opposite values. A new identity field must
    /// be added here, in ShowMotswana and in the constructor.
    /// </summary>
    void showForgeiner()
    {
        SubscriberOmang.IsVisible = false;
        OmangExpiryLayout.IsVisible = false;
        OmangDateGrid.IsVisible = false;
        SubscriberWorkPermitNumber.IsVisible = true;
        SubscriberResidentPermitNumber.IsVisible = true;
        SubscriberPassport.IsVisible = true;
        PassportDueDateLayout.IsVisible = true;
        PassportDueDateGrid.IsVisible = true;
        PassportExpiryDateLayout.IsVisible = true;
        PassportExpiryDateGrid.IsVisible = true;
    }
    private void ShowMotswana()
    {
        SubscriberOmang.IsVisible = true;
        OmangDateGrid.IsVisible = true;
        OmangExpiryLayout.IsVisible = true;
        SubscriberWorkPermitNumber.IsVisible = false;
        SubscriberResidentPermitNumber.IsVisible = false;
        SubscriberPassport.IsVisible = false;
        PassportDueDateLayout.IsVisible = false;
        PassportDueDateGrid.IsVisible = false;
        PassportExpiryDateLayout.IsVisible = false;
        PassportExpiryDateGrid.IsVisible = false;
    }
    private void SubscriberDateOfBirthGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        // Focusing the picker opens its platform date dialog. On WinUI the tap does nothing.
        if(Device.RuntimePlatform!= "WinUI")
        {
            SubscriberDateOfBirthdate_Picker.Focus();
        }
       
    }
    private void OmangExpiryDateGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if(Device.RuntimePlatform!= "WinUI")
        {
            OmangExpirydate_Picker.Focus();
        }
       
    }
    private void PassportDueDateGestureRecognizer_Tapped(object sender, EventArgs e)
    {
        if(Device.RuntimePlatform!= "WinUI")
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
    async private void Button_OnClicked(object sender, EventArgs e)
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var version = DeviceInfo.Version;
        // When canExecuteSave is false, the click does nothing and the user gets no feedback.
        if (vm.canExecuteSave)
        {
            if (manufacturer == "HUAWEI")
            {
                // For this manufacturer with a major OS version below 7, the upload page becomes
                // the new root in its own NavigationPage, so there is no back navigation to this
                // page. In every other case the upload page is pushed onto the existing stack.
                if (version.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new UploadCompanyCertPage());
                }
                else
                {
                    await Navigation.PushAsync(new UploadCompanyCertPage());
                }
            }
            else
            {
                await Navigation.PushAsync(new UploadCompanyCertPage());
            }
        }
           
    }
}

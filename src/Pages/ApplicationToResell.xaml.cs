using VELVERO.Models;
using VELVERO.Service;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VELVERO.Validations;      
using Microsoft.Maui.Handlers;
#if ANDROID
using Android.Graphics;
using Android.Text;
#endif
using VELVERO.Helpers;

namespace VELVERO.Pages;

public partial class ApplicationToResell : ContentPage
{
    private readonly ServiceApi _serviceApi;
    private ResellerKYCResponse resellerKycData;    
    public ApplicationToResell()
    {
        InitializeComponent();
        ModifyEntryAndEditor();
        _serviceApi = new ServiceApi();

        MyPicker.ItemsSource = new List<string>
        {
            "Country Code",
            "+267"
        };
        MyPicker.SelectedIndex = 0;
    }

    protected override async void OnAppearing()
    {
        base.OnAppearing();
        await GetKycResellerDetails();
    }
    public async Task GetKycResellerDetails()
    {
        resellerKycData = await _serviceApi.GetResellerKycData();
        if (resellerKycData != null)
        {
            if (resellerKycData?.ErrorMessage != null && resellerKycData.ErrorMessage.Equals("No kyc found for reseller"))
            {
                await Navigation.PopToRootAsync();
            }
            else if (resellerKycData.ErrorMessage == null)
            {
                // Parse data and fill the form
                var firstName = resellerKycData.firstName;
                var lastName = resellerKycData.lastName;
                var address = resellerKycData.addresses?.FirstOrDefault()?.addressType;
                var cityTown = resellerKycData.addresses?.FirstOrDefault()?.cityTown;
                var plotWardBox = resellerKycData.addresses?.FirstOrDefault()?.plotWardBox;
                fullname.Text = $"{firstName} {lastName}";
                sex.Text = resellerKycData.sex;
                dob.Date = resellerKycData.dateOfBirth;                
                idExpiryDate.Date = resellerKycData.subscriberDocuments.FirstOrDefault().expiryDate.GetValueOrDefault();
                idIssueDate.Date = resellerKycData.subscriberDocuments.FirstOrDefault().dateOfIssue.GetValueOrDefault();
                iddocumentnumber.Text = resellerKycData?.subscriberDocuments.FirstOrDefault().documentNumber;
                iddocumenttype.Text = resellerKycData?.subscriberDocuments.FirstOrDefault().documentType;
                fulladdress.Text = $"{plotWardBox} {cityTown}";
                number.Text = Settings.subscriberId;
            }
        }
    }
    async void OnSubmitClicked(object sender, EventArgs e)
    {
                                
        string[] names = fullname.Text?.Trim().Split(' ');
        string firstName = names != null && names.Length > 0 ? names[0] : string.Empty;
        string lastName = names != null && names.Length > 1 ? string.Join(" ", names.Skip(1)) : string.Empty;

        KycResellerRequest resellerKycData = new KycResellerRequest();

        if (this.resellerKycData != null && this.resellerKycData.ErrorMessage == null)
        {
            resellerKycData = new KycResellerRequest
            {
                firstName = firstName,
                lastName = lastName,
                sex = sex.Text,
                addressType = this.resellerKycData.addresses?.FirstOrDefault()?.addressType,
                cityTown = this.resellerKycData.addresses?.FirstOrDefault()?.cityTown,
                plotWardBox = this.resellerKycData.addresses?.FirstOrDefault()?.plotWardBox,
                dateOfBirth = this.resellerKycData.dateOfBirth,
                idDocumentNumber = this.resellerKycData?.subscriberDocuments.FirstOrDefault().documentNumber.ToString(),
                idDocumentType = this.resellerKycData?.subscriberDocuments.FirstOrDefault().documentType.ToString(),
                idExpiryDate = this.resellerKycData.subscriberDocuments.FirstOrDefault().expiryDate,
                idIssueDate = this.resellerKycData.subscriberDocuments.FirstOrDefault().dateOfIssue,
                emailAddress = email.Text
            };
        }
        else
        {
            resellerKycData = new KycResellerRequest
            {
                firstName = firstName,
                lastName = lastName,
                sex = sex.Text,
                addressType = fulladdress.Text,
                cityTown =fulladdress.Text,
                plotWardBox = fulladdress.Text,
                dateOfBirth = dob.Date,
                idDocumentNumber = iddocumentnumber.Text,
                idDocumentType = iddocumenttype.Text,
                idExpiryDate = idExpiryDate.Date,
                idIssueDate = idIssueDate.Date,
                emailAddress = email.Text
            };
        }


        if (string.IsNullOrEmpty((this.BindingContext as ValidationModel).Email))
        {
            await DisplayAlert("Alert", "Please enter a valid email address.", "OK");
            return;
        }

        // Perform validation checks
        if (!(this.BindingContext as ValidationModel).IsTermsAccepted)
        {
            await DisplayAlert("Alert", "You must accept the terms and conditions to proceed.", "OK");
            return;
        }

        KycResellerResponse resellerKycResponse = await _serviceApi.KycResellerPost(resellerKycData);
        if (resellerKycResponse != null)
        {
            if (resellerKycResponse.status == "SUCCESS")
            {
                await Application.Current.MainPage.DisplayAlert("Success", $"Your application has been successfully submitted and is now pending approval from VELVERO. Vendor ID: {resellerKycResponse.accountNumber}", "Ok");                

                await Navigation.PushAsync(new Home());

            }
            else
            {
                await Application.Current.MainPage.DisplayAlert("Alert", resellerKycResponse.message, "Ok");
            }
        }
    }

    private void ModifyEntryAndEditor()
    {
#if ANDROID
        Microsoft.Maui.Handlers.EntryHandler.Mapper.AppendToMapping("Entry", (handler, view) =>
        {
            if (view is CustomBorderlessEntry customEntry)
            {
                handler.PlatformView.SetTextColor(Android.Graphics.Color.ParseColor("Gray"));
                handler.PlatformView.SetBackgroundColor(Android.Graphics.Color.Transparent);

                // Disable suggestions and autocomplete
                handler.PlatformView.SetRawInputType(InputTypes.TextFlagNoSuggestions);
            }
        });
#endif
    }
}

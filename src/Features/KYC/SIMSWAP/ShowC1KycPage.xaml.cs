/*
 * Displays one subscriber's KYC record as text and lets the user continue to the SIM swap step or
 * return home. The constructor copies the record into the page's named controls. The two button
 * handlers then choose their navigation by device: a manufacturer string of exactly "HUAWEI" with
 * OS major version below 7 takes a separate path.
 */
using System;
using System.Runtime.CompilerServices;
using VELVERO.Features.Design2;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Networking;
using Microsoft.Maui.Storage;
using SkiaSharp.Extended.UI.Controls;
using SkiaSharp.Views.Maui;

using SkiaSharp;
using Microsoft.Maui;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Platform;

using VELVERO.Helpers;
using VELVERO.Models;

namespace VELVERO.Features.KYC.SIMSWAP
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ShowC1KycPage : ContentPage
    {
        /// <summary>
        /// Set once in the constructor and read only there.
        /// </summary>
        private C1User checkKyc;

        public ShowC1KycPage(C1User c1kyc)
        {
            // Must run before the assignments below, because it creates the named controls they
            // write to.
            InitializeComponent();

            checkKyc = c1kyc;

            firstname.Text = checkKyc.billFname;
            surname.Text = checkKyc.billLname;
            subscriberNumber.Text = checkKyc.custPhone1;
            dateOfBirth.Text = checkKyc.dob;
            idtype.Text = checkKyc.id_type;

            maritalStatus.Text = checkKyc.marital_status;
            nationalIdentityNumber.Text = checkKyc.nationalId;
            permitNumber.Text = checkKyc.residence_permit_no;

            permitExpiryDate.Text = checkKyc.work_permit_date_of_expiry;
            subCity.Text = checkKyc.billCity;
            postalAddress.Text = checkKyc.billAddress1;
            physicalAddress.Text = checkKyc.physicalAddress;

        }

        /// <summary>
        /// SwapSimPage receives Settings.kycSubscriberNumber, not checkKyc.custPhone1. For HUAWEI
        /// on major version below 7, for example 6, the whole main page is replaced, so Back cannot
        /// return here. Otherwise the page is pushed onto the current stack.
        /// </summary>
        private async void Button_OnClicked(object sender, System.EventArgs e)
        {
            string deviceManufacturer = DeviceInfo.Manufacturer;
            Version deviceVersion = DeviceInfo.Version;

            // This comparison is case-sensitive and ordinal, so a value such as "Huawei" takes the
            // else branch.
            if (deviceManufacturer == "HUAWEI")
            {
                if (deviceVersion.Major < 7)
                {
                    Application.Current.MainPage = new NavigationPage(new SwapSimPage(Settings.kycSubscriberNumber));
                }
                else
                {
                    await Navigation.PushAsync(new SwapSimPage(Settings.kycSubscriberNumber));
                }
            }
            else
            {
                await Navigation.PushAsync(new SwapSimPage(Settings.kycSubscriberNumber));
            }
        }

        /// <summary>
        /// Every branch replaces the main page, dropping this page's navigation stack. Only older
        /// HUAWEI devices get the flyout menu wrapped around HomePage2.
        /// </summary>
        private void cancel_OnClicked(object sender, System.EventArgs e)
        {
            string deviceManufacturer = DeviceInfo.Manufacturer;
            Version deviceVersion = DeviceInfo.Version;

            if (deviceManufacturer == "HUAWEI")
            {
                if (deviceVersion.Major < 7)
                {
                    Application.Current.MainPage = new FlyoutPage
                    {
                        Flyout = new HomePage2Master()
                        {
                            Title = " VELVERO"
                        },
                        Detail = new HomePage2()
                    };
                }
                else
                {
                    Application.Current.MainPage = new NavigationPage(new HomePage2());
                }
            }
            else
            {
                Application.Current.MainPage = new NavigationPage(new HomePage2());
            }
        }
    }
}

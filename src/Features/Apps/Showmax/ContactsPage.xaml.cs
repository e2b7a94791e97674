using VELVERO.Helpers;
using VELVERO.Models;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using System;

namespace VELVERO.Features.Apps.Showmax
{
    public partial class ContactsPage
    {
        public ShowmaxPackage Package;
        /// <summary>
        /// Holds the picker's item text. It stays null until a choice is made, and it is compared
        /// by exact string to the XAML items, so renaming an item breaks both handlers.
        /// </summary>
        public string getSelection;

        public ContactsPage(ShowmaxPackage item)
        {
            InitializeComponent();
            Package = item;
            // The label is visible by default, so the subscriber's own number shows before any
            // choice is made.
            CurrentNumber.Text = Settings.subscriberId;
            // Both input frames stay hidden until a matching option is picked. Only one of the
            // three recipient views is visible at a time.
            RechargeNumberLabel.IsVisible = false;
            EnterEmailAddress.IsVisible = false;
        }

        /// <summary>
        /// With no selection, sendVoucherTo is set to the subscriber's own number. On HUAWEI devices
        /// with an OS major version below 7, MainPage is replaced instead of pushed, so Back cannot
        /// return to this page.
        /// </summary>
        private async void Button_OnClicked(object sender, EventArgs e)
        {
            // Check if the selected option is "CURRENT NUMBER" or nothing has been picked yet
            if (getSelection == null || getSelection == "CURRENT NUMBER")
            {
                // Set the voucher recipient to the current subscriber ID
                Settings.sendVoucherTo = Settings.subscriberId;
            }

            // Check if the selected option is "DIFFERENT NUMBER"
            if (getSelection == "DIFFERENT NUMBER")
            {
                // Set the voucher recipient to the mobile number entered by the user
                Settings.sendVoucherTo = MobileNumberTextBox.Text;
            }

            // Check if the selected option is "EMAIL ADDRESS"
            if (getSelection == "EMAIL ADDRESS")
            {
                // Set the voucher recipient to the email address entered by the user
                Settings.sendVoucherTo = EnterOwnAmountRecharge.Text;
            }
            
            // Fetch the device manufacturer
            var manufacturer = DeviceInfo.Manufacturer;

            // Fetch the operating system version
            var version = DeviceInfo.Version;

            // Check if the device is a Huawei device
            if (manufacturer == "HUAWEI")
            {
                // Check if the OS version is lower than 7
                if (version.Major < 7)
                {
                    // Navigate to the "SelectPaymentPage" bypassing navigation stack
                    Application.Current.MainPage = new NavigationPage(new SelectPaymentPage(Package));
                }
                else
                {
                    // Navigate to the "SelectPaymentPage" using the provided parameter
                    await Navigation.PushAsync(new SelectPaymentPage(Package));
                }
            }
            else
            {
                // Navigate to the "SelectPaymentPage" using the provided parameter for non-Huawei devices
                await Navigation.PushAsync(new SelectPaymentPage(Package));
            }


        }


        /*Show Current Number on selected*/
        private void SelectPaymentMethod_OnSelectionChanged(object sender, EventArgs e)
        {
            // The handler is only wired to the picker, but the cast guards against any other
            // sender.
            var picker = sender as Picker;
            if (picker != null)
            {
                // SelectedIndex is -1 when the selection is cleared, and SelectedItem is then
                // null, so ToString would throw.
                if (picker.SelectedIndex == -1) return;

                // These comparisons must match the Picker.Items strings in the XAML exactly.
                var selection = picker.SelectedItem.ToString();
                getSelection = selection;

                if (selection == "CURRENT NUMBER")
                {
                    CurrentNumber.IsVisible = true;
                    RechargeNumberLabel.IsVisible = false;
                    EnterEmailAddress.IsVisible = false;
                }
                else if (selection == "DIFFERENT NUMBER")
                {
                    CurrentNumber.IsVisible = false;
                    RechargeNumberLabel.IsVisible = true;
                    EnterEmailAddress.IsVisible = false;

                }
                else if (selection == "EMAIL ADDRESS")
                {
                    CurrentNumber.IsVisible = false;
                    RechargeNumberLabel.IsVisible = false;
                    EnterEmailAddress.IsVisible = true;
                }

            }
        }


    }
}

/*
 * Shows the completion page. Its button replaces the app's root page with the home screen: a
 * flyout layout on HUAWEI devices with an OS major version below 7, and a navigation stack
 * otherwise.
 */
using System;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using VELVERO.Features.Design2;
using Microsoft.Maui.Devices;
using SkiaSharp.Extended.UI.Controls;

namespace VELVERO.Features.KYC.SMEGA
{
    public partial class SmegaCompletePage
    {
        public SmegaCompletePage()
        {
            InitializeComponent();
        }

        void Button_OnClicked(object? sender, EventArgs e)
        {
            string manufacturer = DeviceInfo.Current.Manufacturer;
            Version osVersion = DeviceInfo.Current.Version;
                
            // The comparison is exact and case-sensitive, so "Huawei" takes the else branch.
            if (manufacturer == "HUAWEI")
            {
                // For example, version 6.0 gets the flyout, while 7.0 gets the navigation page.
                if (osVersion.Major < 7)
                    Application.Current!.MainPage = new FlyoutPage() { Flyout = new HomePage2Master() { Title = " VELVERO" }, Detail = new HomePage2() };
                else
                    Application.Current!.MainPage = new NavigationPage(new HomePage2());
            }
            else
            {
                // Replacing MainPage builds a new stack without this page, so Back cannot return
                // here.
                Application.Current!.MainPage = new NavigationPage(new HomePage2());
            }
        }
    }
}

/*
 * Shows a list bound to a new ViewModel and opens a CompetitionDetailPage for a tapped Promotion.
 * On devices whose manufacturer is reported as "HUAWEI" with an OS major version below 7, both the
 * back button and item taps replace Application.Current.MainPage instead of using the navigation
 * stack. On all other devices, taps push the detail page and the back button gets the default
 * handling.
 */
using System;
using VELVERO.Features.Login;
using VELVERO.Helpers;
using VELVERO.Models;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using FFImageLoading;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Layouts;
using Mopups.Services;
using Application = Microsoft.Maui.Controls.Application;
using CollectionView = Microsoft.Maui.Controls.CollectionView;
using GridItemsLayout = Microsoft.Maui.Controls.GridItemsLayout;
using StackLayout = Microsoft.Maui.Controls.StackLayout;

namespace VELVERO.Features.Promotions.Competitions
{
    /// <summary>
    /// Defines the <see cref="CompetitionsPage" />
    /// </summary>
    public partial class CompetitionsPage : ContentPage
    {
        #region Fields

        /// <summary>
        /// Defines the vm
        /// </summary>
        ViewModel vm;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CompetitionsPage"/> class.
        /// </summary>
        public CompetitionsPage()
        {
            InitializeComponent();
            // One ViewModel instance serves as both the binding context and the vm field.
            BindingContext = vm = new ViewModel();
        }

        #endregion

        #region Methods

        /// <summary>
        /// The OnBackButtonPressed
        /// </summary>
        /// <returns>The <see cref="bool"/></returns>
        protected override bool OnBackButtonPressed()
        {
            // A Huawei device reporting version 6.x swaps in a new AppShell root and returns true,
            // which consumes the press. Version 7.0 or any other manufacturer calls the base
            // handling and returns false, so the platform handles back as usual.
            if (DeviceInfo.Manufacturer == "HUAWEI")
            {
                if (DeviceInfo.Version.Major < 7)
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

        /// <summary>
        /// The ButtonOnclick
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="EventArgs"/></param>
        private void ButtonOnclick(object sender, EventArgs e)
        {
            // Replaces the root with a new NavigationPage around AppShell, which discards the
            // current navigation stack instead of popping back through it.
            Application.Current.MainPage = new NavigationPage(new AppShell());
        }

        /// <summary>
        /// The OfferslistView_OnItemTapped
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The e<see cref="ItemTappedEventArgs"/></param>
        private void OfferslistView_OnItemTapped(object sender, ItemTappedEventArgs e)
        {
            // Tapped items must be Promotion objects; any other type throws InvalidCastException
            // here.
            var menuItem = (Promotion)e.Item;
            if (DeviceInfo.Manufacturer == "HUAWEI")
            {
                if (DeviceInfo.Version.Major < 7)
                {
                    // Making the detail page the new root leaves no stack entry that leads back to
                    // this page.
                    Application.Current.MainPage = new NavigationPage(new CompetitionDetailPage(menuItem));
                }
                else
                {
                    Navigation.PushAsync(new CompetitionDetailPage(menuItem));
                }
            }
            else
            {
                Navigation.PushAsync(new CompetitionDetailPage(menuItem));
            }
        }

        #endregion
    }
}

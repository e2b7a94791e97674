/*
 * Builds the account menu as a list of AppMenuItem entries, each pairing a title and icon with a
 * page type, and binds it to AccountHomeMenulistView. Selecting or tapping an entry creates an
 * instance of that page type by reflection and navigates to it. Both handlers share one navigation
 * rule: for one manufacturer on an OS major version below 7, the main page is replaced instead of
 * pushed. The back button swaps the app's main page for a fresh NavigationPage around AppShell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Maui.Controls.Xaml;
using VELVERO.Models;
using VELVERO.Features.Account.History;
using VELVERO.Features.Account.Balances;
using AccountDetailsPage = VELVERO.Features.Account.Details.AccountDetailsPage;
using VELVERO.Features.Shop.Postpaid.Mobile;
using VELVERO.Features.AppPreferences;
using VELVERO.Features.Shop.Prepaid.Mobile;
using VELVERO.Helpers;
using VELVERO.Features.Shop.Prepaid.Electricity;

namespace VELVERO.Features.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AccountsMenuPage
    {
        double width;
        double height;
        double differenceM;
        double screendensityM;
        double densityxM;
        AcountViewModel vm;
        public List<AppMenuItem> menuList { get; set; }

        public AccountsMenuPage()
        {
            menuList = new List<AppMenuItem>();
            InitializeComponent();
            BindingContext = vm = new AcountViewModel();

            // Each TargetType must be a Page subclass with a public parameterless constructor,
            // since the handlers build it with Activator.CreateInstance and cast the result to
            // Page.
            var menuItem1 = new AppMenuItem { Title = "Account Details", Image = "accountDetails.png", TargetType = typeof(VELVERO.Features.Account.Details.AccountDetailsPage) };
            var menuItem2 = new AppMenuItem { Title = "Balances", Image = "balancess.png", TargetType = typeof(VELVERO.Features.Account.Balances.BalancesPage) };
            var menuItem4 = new AppMenuItem { Title = "Account History", Image = "bills.png", TargetType = typeof(VELVERO.Features.Account.History.ConnectHistory) };
            var menuItem5 = new AppMenuItem { Title = "Other Accounts", Image = "accounts.png", TargetType = typeof(SelectAccountPage) };
            var menuItem10 = new AppMenuItem { Title = "View Bill", Image = "paybillm.png", TargetType = typeof(PayPage) };
            var menuItem11 = new AppMenuItem { Title = "Recharge", Image = "rechargem.png", TargetType = typeof(RechargePage) };

            var prepaidElec = new AppMenuItem {Title="Prepaid Electricity", Image="rechargem.png", TargetType=typeof(CreditVendPage) };

            // The order of the Add calls sets the display order: Account Details, Balances,
            // Account History, Other Accounts, Prepaid Electricity, View Bill if included, then
            // Recharge.
            menuList.Add(menuItem1);
            menuList.Add(menuItem2);
            
            menuList.Add(menuItem4);
            menuList.Add(menuItem5);
            
            menuList.Add(prepaidElec);
            // When Settings.disableRecharge is true, the View Bill entry is left out, while
            // Recharge is still added.
            if (!Settings.disableRecharge)
            {
                menuList.Add(menuItem10);
            }
            menuList.Add(menuItem11);

            AccountHomeMenulistView.ItemsSource = menuList;
            var displayInfo = DeviceDisplay.MainDisplayInfo;
            width = displayInfo.Width;
            height = displayInfo.Height;
            screendensityM = displayInfo.Density;
            // For example, a 1080 by 2340 display gives differenceM = 2340 / 1080, about 2.17.
            differenceM = height / width;
            String diff = differenceM.ToString();
            changeButtonSizes();
        }
        private void changeButtonSizes()
        {
            long roundedDensity = (long)width;
        }

        /// <summary>
        /// Returning true marks the back press as handled, so this page is not popped and the whole
        /// navigation stack is replaced.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            var manufacturer = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;

            Application.Current.MainPage = new NavigationPage(new AppShell());

            return true;
        }
        private void AccountMenuListView_OnItemTapped(object sender, SelectionChangedEventArgs e)
        {
            var manufacturer = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;
            // An empty selection gives null from FirstOrDefault, and the handler then returns
            // without navigating.
            var selected = e.CurrentSelection?.FirstOrDefault() as AppMenuItem;
            if (selected == null)
            {
                return;
            }
            var page = selected.TargetType;
			// On this branch the new page becomes MainPage inside a new NavigationPage, which
			// discards the current stack. Every other case pushes the page onto this page's stack.
			if (manufacturer == "HUAWEI")
			{
				if (version.Major < 7)
				{
					Application.Current.MainPage = new NavigationPage((Page)Activator.CreateInstance(page));
				}
				else
				{
					Navigation.PushAsync((Page)Activator.CreateInstance(page));
				}
			}
            else
            {
				Navigation.PushAsync((Page)Activator.CreateInstance(page));
            }

        }

        private void TapGestureRecognizer_Tapped(object sender, TappedEventArgs e)
        {
            var manufacturer = DeviceInfo.Manufacturer;
            var version = DeviceInfo.Version;
            // Reads the AppMenuItem from the tapped view's BindingContext, then navigates by the
            // same rule as the selection handler.
            var page = ((sender as Element) as View).BindingContext as AppMenuItem;

            var page1 = page.TargetType;
           
			if (manufacturer == "HUAWEI")
			{
				if (version.Major < 7)
				{
					Application.Current.MainPage = new NavigationPage((Page)Activator.CreateInstance(page1));
				}
				else
				{
					Navigation.PushAsync((Page)Activator.CreateInstance(page1));
				}
			}
			else
			{
				Navigation.PushAsync((Page)Activator.CreateInstance(page1));
			}
        }
    }
}

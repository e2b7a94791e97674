/*
 * Shows balances bound to a fresh view model; a button click, or back on older Huawei OS versions,
 * replaces the app's main page with a new navigation stack rooted at AppShell.
 */
using System;
using Microsoft.Maui.Graphics;
using VELVERO.Features.Design2.ViewModel;

namespace VELVERO.Features.Account.Balances;

public partial class BalancesPage : ContentPage
{
    public BalancesViewModel ViewModel;

    public BalancesPage()
    {
        InitializeComponent();
        BindingContext = ViewModel = new BalancesViewModel();
    }

	protected override bool OnBackButtonPressed()
	{
		if (DeviceInfo.Manufacturer == "HUAWEI")
		{
			
		    var version = DeviceInfo.Version;
			
		    // Returning true marks the back press as handled, so the platform's default back
		    // navigation does not run after the reset.
		    if(version.Major < 7)
		    {
		        Application.Current.MainPage = new NavigationPage(new AppShell());
		        return true;
		    }
		    
			base.OnBackButtonPressed();
			return false;
		}

		
		base.OnBackButtonPressed();
		return false;


	}
	
	void ButtonOnclick(object sender, EventArgs e)
	{
	    
		// Replacing MainPage discards the current navigation stack, including this page.
		Application.Current.MainPage = new NavigationPage(new AppShell());
	}
	
}

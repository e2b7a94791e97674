/*
 * Builds the contact list for a MAUI page and binds it to a list view. A tap on a row is matched
 * by its Title to a handler that opens the phone dialer, the system browser or the mail app.
 * Titles set in the constructor must match the string comparisons in the tap handler exactly. The
 * dialer handlers read their numbers from fields, not from the tapped item.
 */
using System;
using System.Collections.Generic;
using VELVERO.Models;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;

namespace VELVERO.Features.Apps.Investor;

public partial class InvestorAddressPage
{
	string callcenter1;
	string callcenter2;
	string callcenter3;
	string callcenter4;
	string calldirectory;
	string callswitchboard;

	public List<AppMenuItem> menuList { get; set; }


	public InvestorAddressPage()
	{
		InitializeComponent();


		// The list is filled before it becomes ItemsSource, because a plain List<T> raises no
		// change notifications and later additions would not appear.
		menuList = new List<AppMenuItem>();

		AppMenuItem  FirstMenuItem = new AppMenuItem
		{
			Title = "5550100",
			Image = "callone.png",
			TargetType = typeof(StoreList)

		};
		AppMenuItem  SecondMenuItem = new AppMenuItem
		{

			Title = "5550101",
			Image = "callone.png",
			TargetType = typeof(StoreList)

		};
		

		AppMenuItem  FourthMenuItem = new AppMenuItem
		{
			Title = "Facebook",
			Image = "faceone.png",
			TargetType = typeof(StoreList)

		};
		AppMenuItem  FiveMenuItem = new AppMenuItem
		{
			Title = "investor@company.example",
			Image = "emailone.png",
			TargetType = typeof(StoreList)

		};

		// callcenter1 and callcenter2 must equal the first two Titles, since the dialer methods
		// use these fields rather than the tapped item.
		callcenter1 = "5550100";
		callcenter2 = "5550101";
		callcenter3 = "Facebook";
		callcenter4 = "investor@company.example";

		menuList.Add(FirstMenuItem);
		menuList.Add(SecondMenuItem);
		
		menuList.Add(FourthMenuItem);
		
		menuList.Add(FiveMenuItem);
		
	

		MorosMenulistView.ItemsSource = menuList;
	}

	void Contacts_OnItemTapped(object? sender, TappedEventArgs e)
	{
		
		// Each row's BindingContext is the AppMenuItem the list view created that row for.
		var thisView = sender as Element as View;
		var itemTapped = thisView?.BindingContext as AppMenuItem;

		// At most one of these separate checks matches, because all four Titles differ.
		if (itemTapped.Title == "5550100")
		{
			callcontact1Tapped();
		}
		if (itemTapped.Title == "5550101")
		{
			
			callcontact2Tapped();
		}
		if (itemTapped.Title == "Facebook")
		{
			callcontact3Tapped();
		}
		if (itemTapped.Title == "investor@company.example")
		{
			
			callcontact4Tapped();
		}
		
	}

	async void callcontact4Tapped()
	{
		// The mailto URI goes through Launcher, which hands it to whichever app handles that
		// scheme.
		try
		{
			await Launcher.Default.OpenAsync(new Uri("mailto:investor@company.example"));
		}
		catch (Exception)
		{
		}
       
	}


	async void callcontact3Tapped()
    {
        // SystemPreferred opens an in-app browser view where the platform offers one.
        await Browser.OpenAsync("https://www.facebook.com/ExampleInvest/", BrowserLaunchMode.SystemPreferred);
    }

	void callcontact2Tapped()
    {
        try
        {
            // This opens the dialer with the number filled in but does not place the call; any
            // exception is caught, so the tap then does nothing.
            PhoneDialer.Open(callcenter2);
        }
        catch (ArgumentNullException anEx)
        {
            
        }
        catch (FeatureNotSupportedException ex)
        {
            
        }
        catch (Exception ex)
        {
            
        }
    }
	
	void callcontact1Tapped()
    {
        try
        {
            PhoneDialer.Open(callcenter1);
        }
        catch (ArgumentNullException anEx)
        {
            
        }
        catch (FeatureNotSupportedException ex)
        {
            
        }
        catch (Exception ex)
        {
            
        }
    }
}

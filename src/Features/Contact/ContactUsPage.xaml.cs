using System;
using System.Collections.Generic;
using VELVERO.Models;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Xaml;

namespace VELVERO.Features.Contact;

[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class ContactUsPage
{
    /// <summary>
    /// Filled once in the constructor and shown three tiles per row by the CollectionView.
    /// </summary>
    public List<AppMenuItem> menuList { get; set; }

    string callcenter1;
    string callcenter2;
    string callcenter3;
    string calldirectory;
    string callswitchboard;

    public ContactUsPage()
    {
        InitializeComponent();

        menuList = new List<AppMenuItem>();

        var menuItem5 = new AppMenuItem()
        {
            Title = "101",
            Image = "callone.png",
            TargetType = typeof(StoreList)
        };
        var menuItem6 = new AppMenuItem()
        {
            Title = "1555",
            Image = "callone.png",
            TargetType = typeof(StoreList)
        };
        var menuItem7 = new AppMenuItem()
        {
            Title = "102",
            Image = "callone.png",
            TargetType = typeof(StoreList)
        };
        var menuItem8 = new AppMenuItem()
        {
            Title = "103",
            Image = "calldirectory.png",
            TargetType = typeof(StoreList)
        };
        var menuItem9 = new AppMenuItem()
        {
            Title = "5550100",
            Image = "callswitchboard.png",
            TargetType = typeof(StoreList)
        };


        // These numbers are dialled on tap and must stay in step with the Titles above.
        callcenter1 = "101";
        callcenter2 = "1555";
        callcenter3 = "102";
        calldirectory = "103";
        callswitchboard = "5550100";

        menuList.Add(menuItem5);
        menuList.Add(menuItem6);
        menuList.Add(menuItem7);
        menuList.Add(menuItem8);
        menuList.Add(menuItem9);

        // Setting ItemsSource here replaces the {Binding Items} in the XAML, so the grid shows
        // menuList in the order the items were added.
        GardelorMenulistView.ItemsSource = menuList;
    }

    void callSwitchBoardTapped()
    {
        try
        {
            // Every failure from PhoneDialer.Open is caught and dropped, so on a device without a
            // dialer the tap does nothing and shows no message.
            PhoneDialer.Open(callswitchboard);
        }
        catch (ArgumentNullException anEx)
        {
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
        }
    }

    void calldirectoryTapped()
    {
        try
        {
            PhoneDialer.Open(calldirectory);
        }
        catch (ArgumentNullException anEx)
        {
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
        }
    }

    void callcontact3Tapped()
    {
        try
        {
            PhoneDialer.Open(callcenter3);
        }
        catch (ArgumentNullException anEx)
        {
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
        }
    }

    void callcontact2Tapped()
    {
        try
        {
            PhoneDialer.Open(callcenter2);
        }
        catch (ArgumentNullException anEx)
        {
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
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
            // Number was null or white space
        }
        catch (FeatureNotSupportedException ex)
        {
            // Phone Dialer is not supported on this device.
        }
        catch (Exception ex)
        {
            // Other error has occurred.
        }
    }

    private void Contacts_OnItemTapped(object sender, TappedEventArgs e)
    {
        // The tapped Grid's parent is the outer item Grid, which inherits the item's
        // BindingContext from the template, so the AppMenuItem is read from there rather than from
        // the sender.
        var frame = (sender as Element)?.Parent as View;
        // If the parent is missing or its context is not an AppMenuItem, selContacts is null and
        // the Title checks below throw.
        var selContacts = frame?.BindingContext as AppMenuItem;

        // Dispatch matches on the displayed Title, so each string here must equal both a Title set
        // in the constructor and the number held in the matching field; changing one without the
        // others leaves that tile doing nothing.
        if (selContacts.Title == "101")
        {
            callcontact1Tapped();
        }
        if (selContacts.Title == "1555")
        {
            callcontact2Tapped();
        }
        if (selContacts.Title == "102")
        {
            callcontact3Tapped();
        }
        if (selContacts.Title == "103")
        {
            calldirectoryTapped();
        }
        if (selContacts.Title == "5550100")
        {
            callSwitchBoardTapped();
        }
    }
}

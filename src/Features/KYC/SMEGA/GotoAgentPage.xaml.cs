/*
 * Lets the user leave this page: the button click replaces the app's root page with HomePage2,
 * shown in a flyout layout on HUAWEI devices with OS major version below 7 and in a navigation
 * stack everywhere else.
 */
using Microsoft.Maui.Controls.Shapes;

using CommunityToolkit.Maui.Converters;

using Color = Microsoft.Maui.Graphics.Color;
using Font = Microsoft.Maui.Font;
using Rectangle = Microsoft.Maui.Graphics.Rect;



using VELVERO.Features.Design2;


namespace VELVERO.Features.KYC.SMEGA;

public partial class GotoAgentPage : ContentPage
{


	public GotoAgentPage()
	{




        InitializeComponent();


    }

    private void Button_OnClicked(object sender, EventArgs e)
    {
		
		// The match is an exact, case-sensitive string comparison, so any other spelling takes the
		// navigation-stack branch.
		if (Microsoft.Maui.Devices.DeviceInfo.Manufacturer == "HUAWEI")
		{
			if (Microsoft.Maui.Devices.DeviceInfo.Version.Major < 7)
		
			{
                FlyoutPage flyoutPage = new FlyoutPage();
                flyoutPage.Flyout = new HomePage2Master() { Title =" VELVERO" };
                flyoutPage.Detail = new HomePage2();

                // Replacing MainPage swaps the app's root page, so the previous page stack is
                // dropped rather than pushed onto.
                Application.Current.MainPage = flyoutPage;

			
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

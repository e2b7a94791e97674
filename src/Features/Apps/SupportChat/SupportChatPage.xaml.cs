/*
 * Shows a web-based support chat for the current subscriber in a WebView. The constructor points
 * the view at the chat URL and hides it; OnNavigating hides it and shows the loading indicator,
 * and OnNavigated reverses that, so the chat appears only once each load finishes.
 */
using System.Net.Http;
using VELVERO.Helpers;
using System;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace VELVERO.Features.Apps.SupportChat;

public partial class ChatPage : ContentPage
{
    public Func<string, Task<string>> EvaluateJavascript { get; set; }
    public ChatPage()
    {
        InitializeComponent();
        var SubscriberID = Settings.subscriberId;
        SupportChartView.Source = $"https://selfservice.example:8444/chat?subscriberId={Settings.subscriberId}";
        SupportChartView.IsVisible = false;

    }
    protected override async void OnAppearing()
    {
        base.OnAppearing();

         // Animates the indicator to 90% over 900 ms; hiding it is left to OnNavigated.
         await Chatactivity_indicator.ProgressTo(0.9, 900, Easing.SpringIn);



    }

    //Shows the Loading Indicator while page is Loading
    public void OnNavigating(object sender, WebNavigatingEventArgs e)
    {
        Chatactivity_indicator.IsVisible = true;
        SupportChartView.IsVisible = false;
    }


    //Hides the Loading Indicator when the Page is Loaded
    public void OnNavigated(object sender, WebNavigatedEventArgs e)
    {
        Chatactivity_indicator.IsVisible = false;
        SupportChartView.IsVisible = true;
    }
}

/*
 * Shows a postpaid bill as a donut chart and sends the user on to payment. The page creates a
 * PayBillViewModel as its binding context and rebuilds the chart each time that model reports a
 * change to billChatData. Each data point becomes one chart entry, coloured by its bucket name.
 * Back presses are consumed, and navigation either replaces the app's MainPage or pushes a page,
 * depending on the device manufacturer and OS major version. DataItem and ViewModel build twenty
 * placeholder items with generated text.
 */
using VELVERO.Features.Shop.Postpaid.Mobile.ViewModels;
using Microcharts;
using Microsoft.Extensions.Primitives;
using Microsoft.Maui.Controls.Xaml;
using SkiaSharp;
using System.Collections.ObjectModel;

namespace VELVERO.Features.Shop.Postpaid.Mobile;

public partial class PayPage : ContentPage
{
	public PayBillViewModel ViewModel;
    public PayPage()
	{
        InitializeComponent();
        // The chart is drawn only when billChatData raises a change notification, so it stays
        // empty until the view model sets that property.
        BindingContext = new PayBillViewModel(); 
        ((PayBillViewModel)BindingContext).PropertyChanged += (s, e) =>
        {
            if (e.PropertyName == nameof(PayBillViewModel.billChatData))
            {

                UpdateChart();
            }
        };
    }

    private void UpdateChart()
    {

        PayBillViewModel viewModel = (PayBillViewModel)BindingContext;


        // Populate the donut chart entries

        var entries = new List<ChartEntry>();

        // Each data point becomes one entry: the amount is cast to float for the chart value, and
        // the "C" format writes it in the current culture's currency.
        foreach (var dataPoint in viewModel.billChatData)
        {
            entries.Add(new ChartEntry((float)dataPoint.amount)
            {
                Label = dataPoint.name,
                ValueLabel = dataPoint.amount.ToString("C"),
                Color = GetColorForDataPoint(dataPoint.name)
            });
        }


        // Create a new DonutChart and set its properties
        var donutChart = new DonutChart
        {
            Entries = entries,
            LabelTextSize = 40
        };

        // Set the chart on the ChartView control
        ChartView.Chart = donutChart;
    }

    private SKColor GetColorForDataPoint(string dataPointName)
    {
        // The match is exact and case-sensitive, so any other name, including null, falls through
        // to the default colour.
        switch (dataPointName)
        {
            case "30 days":
                return SKColor.Parse("#FFC300");
            case "60 days":
            return SKColor.Parse("#36454F");
            case "90 days":
                return SKColor.Parse("#FF0000");
            case "120 days":
                return SKColor.Parse("#008000");
            case ">120 days":
                return SKColor.Parse("#964B00");
            default:
                return SKColor.Parse("#3498db");
        }
    }

    /// <summary>
    /// Every path returns true, so the default back navigation never runs. Only the matched
    /// manufacturer below OS major version 7 resets MainPage to a new AppShell root, which drops
    /// the current navigation stack.
    /// </summary>
    protected override bool OnBackButtonPressed()
    {
        var manufacturer = DeviceInfo.Manufacturer;
        var osVersion = DeviceInfo.Version;
        if (manufacturer == "HUAWEI")
        {
            if (osVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new AppShell());
                return true;
            }

            return true;
        }

        return true;
    }

    private void ButtonOnclick(object sender, EventArgs e)
    {
        // This replaces the whole navigation root instead of popping this page.
        Application.Current.MainPage = new NavigationPage(new AppShell());
    }

    private void MakePaymentPage_OnClicked(object sender, EventArgs e)
    {

        var manufacturer = DeviceInfo.Manufacturer;
        var osVersion = DeviceInfo.Version;
        // For the matched manufacturer below major version 7, the payment page becomes the new
        // MainPage, so there is no back stack leading to this page. In all other cases it is
        // pushed onto the current stack without being awaited.
        if (manufacturer == "HUAWEI")
        {
            if (osVersion.Major < 7)
            {
                Application.Current.MainPage = new NavigationPage(new StartPaymentPage());
            }
            else
            {
                Navigation.PushAsync(new StartPaymentPage());
            }
        }
        else
        {
            Navigation.PushAsync(new StartPaymentPage());
        }
    }
}

public class DataItem
{
    string dummyText =
        "Lorem ipsum dolor sit amet, consectetur adipiscing elit.";
    public DataItem(string name)
    {
        Name = name;
        ShortTitle = Name;
        // For "Data Item 3", LongTitle becomes "Data Item 3: Lorem ipsum…" and ShortDescription
        // becomes "This is description of Data Item 3".
        LongTitle = Name + ": " + dummyText;
        ShortDescription = "This is description of " + ShortTitle;
        LongDescription = "This is description of " + ShortTitle + ". " + dummyText;
        // Every item loads the same embedded resource image by its manifest name.
        ImagePath = ImageSource.FromResource("VELVERO.Features.Shop.Postpaid.Mobile.SampleData.placeholder.png");
    }

    public string Name { get; set; }

    public string ShortTitle { get; set; }

    public string LongTitle { get; set; }

    public string ShortDescription { get; set; }

    public string LongDescription { get; set; }

    public ImageSource ImagePath { get; set; }
}

public class ViewModel
{
    public ObservableCollection<DataItem> Items { get; set; }

    public ViewModel()
    {
        Items = GenerateData(20);
    }

    ObservableCollection<DataItem> GenerateData(int itemsCount)
    {
        ObservableCollection<DataItem> items = new();
        // Items are numbered from 1 through itemsCount inclusive. A count of zero or less returns
        // an empty collection.
        for (int i = 1; i <= itemsCount; i++)
        {
            items.Add(new DataItem("Data Item " + i));
        }

        return items;
    }
}

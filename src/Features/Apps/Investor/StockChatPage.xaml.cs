/*
 * Binds the page to a new StocksChartViewModel each time it is created.
 */
namespace VELVERO.Features.Apps.Investor;

public partial class StockChatPage : ContentPage
{
    public StockChatPage()
    {
        InitializeComponent();
        BindingContext = new StocksChartViewModel();
    }
}
